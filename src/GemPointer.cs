/*
 * Makes a gem chase the HeroM object and, on touching it, spawns an effect, sends GotGem to the
 * "code" object, plays the gem sound at the saved sFX volume (0.5 by default) and destroys the
 * gem.
 */
using UnityEngine;

public class GemPointer : MonoBehaviour {
	public Transform fx;
	public AudioClip gemSound;
	Transform code;
	
	GameObject hero;

	void Start () {
		hero=GameObject.FindWithTag("HeroM");
		code=GameObject.Find("code").transform;
		audio.volume=(PlayerPrefs.GetFloat("sFX",0.5f));
	}
	
	void Update()
	{
		if(hero!=null)
		{
			// Moves up to one unit per frame, so the pull speed depends on the frame rate.
			transform.position=Vector3.MoveTowards(transform.position,hero.transform.position,1);
		}
		else{
			DestroyObject(gameObject);
		}
	}
	
	void OnTriggerEnter (Collider col)
	{
		if(col.gameObject.tag=="HeroM")
		{
			Instantiate(fx,transform.position,transform.rotation);
			code.gameObject.SendMessage("GotGem",null,SendMessageOptions.DontRequireReceiver);
			PlayAudioClip(gemSound,transform.position,PlayerPrefs.GetFloat("sFX",0.5f));
			DestroyObject(gameObject);
		}
	}
	/// <summary>
	/// The sound plays on a separate object because the gem is destroyed in the same frame; that
	/// object is removed after the clip's length.
	/// </summary>
	void PlayAudioClip(AudioClip clip, Vector3 position, float volume){
	  GameObject go= new GameObject("One shot audio");
	  go.transform.position = position;
	  AudioSource source =  go.AddComponent<AudioSource>();
	  source.clip = clip;
	  source.volume = volume;
	  source.Play();
	  DestroyObject(go,clip.length);
	}
}
