/*
 * Player ship component: it keeps pools of left and right bullets and fires one of each from two
 * gun transforms when a Fire message arrives. It loses life to enemy bullets and reports what is
 * left, as a fraction, to the Codes component on the scene object named code. Awake must run
 * before Fire or OnTriggerEnter, because it builds the pools and finds the audio players and guns
 * by name. At zero life, Kill flings the body with random impulse and waits three seconds.
 * SelfDestruct then blocks firing, destroys the pooled bullets one per physics step and destroys
 * the ship.
 */
using UnityEngine;
using System.Collections;

public class MainMachine : MonoBehaviour {
	
	public Transform bullet_L, bullet_R;
	/// <summary>
	/// Paths of the gun muzzles, resolved with transform.Find in Awake, so each must name a
	/// transform under this object or Awake fails on a null result.
	/// </summary>
	public string glR, glL;
	
	private Transform gL, gR;
	private AudioSource hitAudio, shootAudio;
	private AudioSource dieAudio;
	private Synthesizer hitAudioS, shootAudioS;
	private Synthesizer dieAudioS;
	public float life = 100f;
	public AudioClip gotHit;
	public float currentLife;
	
	private bool killed;
	
	private Transform code;
	
	private Recycler[] bulletRecyclers;
	private bool holdFire;
	
	
	// Use this for initialization
	void Awake () {
		
		// Index 0 pools left bullets and index 1 right bullets; both use the dynamic constructor,
		// so they start empty and grow on demand.
		bulletRecyclers = new Recycler[2];
		
		bulletRecyclers[0] = new Recycler(bullet_L.gameObject, TypeOfRecycler.Bullets);
		bulletRecyclers[1] = new Recycler(bullet_R.gameObject, TypeOfRecycler.Bullets);

		hitAudio = GameObject.Find("HitPlayer").GetComponent<AudioSource>();
		shootAudio = GameObject.Find("BulletPlayer").GetComponent<AudioSource>();
		dieAudio = GameObject.Find("DiePlayer").GetComponent<AudioSource>();
		hitAudioS = GameObject.Find("HitPlayer").GetComponent<Synthesizer>();
		shootAudioS = GameObject.Find("BulletPlayer").GetComponent<Synthesizer>();
		dieAudioS = GameObject.Find("DiePlayer").GetComponent<Synthesizer>();
		
		SynthesizerPresets.LaserLessPich(shootAudioS);
		SynthesizerPresets.HitLonger(hitAudioS);
		SynthesizerPresets.Explosion(dieAudioS);
		
		gL = transform.Find(glL).transform;
		gR = transform.Find(glR).transform;
		
		code = GameObject.Find("code").transform;
		
		currentLife = life;
		
	}
	
	public void Fire( object floatvalue ) {
		if (!holdFire) {
			Color c = new Color();
			// The value must be a boxed float or the cast throws; Move cycles it through -1..1.
			// The hue is (v+1)*180, so -1 gives 0, 0 gives 180 and 1 gives 360, at full saturation
			// and value with alpha 0.7.
			c = PriraRo.Colors.ColorFromHSV((((float)floatvalue)+1f)*180f, 1f, 1f, 0.7f);
			
			GameObject b = bulletRecyclers[0].nextFree;
			GameObject r = bulletRecyclers[1].nextFree;
			b.transform.position = gL.position;
			b.transform.rotation = gL.rotation;
			r.transform.position = gR.position;
			r.transform.rotation = gR.rotation;
			
			// Update rendered color.
			b.renderer.material.color = c;
			r.renderer.material.color = c;
			
			shootAudio.Play();
			
		}
	}
	
	
	void OnTriggerEnter ( Collider col ) {
		/// Make the machine vibrate.
		Handheld.Vibrate();
		
		// Any trigger contact vibrates the device, but only EnemyBullet-tagged objects subtract
		// damage, play the hit sound and report life.
		if (col.gameObject.tag == "EnemyBullet") {
			currentLife -= col.gameObject.GetComponent<EnemyBullet>().damage;
			hitAudio.Play();
			ReportLife();
		}
		
		
		// killed latches, so hits that land after death do not start Kill a second time.
		if (currentLife <= 0f && killed == false) {
			killed = true;
			StartCoroutine(Kill());
		}
		
	}
	
	public void ReportLife() {
		// Report my life to Codes.
		code.gameObject.GetComponent<Codes>().SetLife(currentLife/life);
	}
	
	IEnumerator Kill() {
		
		code.gameObject.GetComponent<Codes>().YouDied();
		
		/// Alter rigidbody so that he gets propelled.
		rigidbody.useGravity = true;
		rigidbody.isKinematic = false;
		rigidbody.AddForce( new Vector3(Random.Range(-100f, 100f), Random.Range(-100f, 100f), Random.Range(-100f, 100f)), ForceMode.Impulse );
		rigidbody.AddTorque( new Vector3(Random.Range(-100f, 100f), Random.Range(-100f, 100f), Random.Range(-100f, 100f)), ForceMode.Impulse );
		
		/// Play sound.
		dieAudio.Play();
		
		/// Wait.
		yield return new WaitForSeconds(3f);
		
		/// Self destruct.
		yield return StartCoroutine(SelfDestruct());
		
		
	}
	
	public IEnumerator SelfDestruct () {
		
		// Set first so that Fire stops taking bullets from the pools while they are being
		// destroyed.
		holdFire = true;
		yield return StartCoroutine(bulletRecyclers[0].EliminateAllStepByStep());
		yield return StartCoroutine(bulletRecyclers[1].EliminateAllStepByStep());

		
		DestroyObject(this.gameObject);
		yield return true;
	}
	
	/// <summary>
	/// Makes a temporary object at the given position with its own AudioSource, plays the clip and
	/// destroys the object once the clip's length has passed.
	/// </summary>
	void PlayAudioClip (AudioClip clip, Vector3 position, float volume) {

		GameObject go = new GameObject("One shot audio");
		go.transform.position = position;
		AudioSource source = go.AddComponent<AudioSource>();
		source.clip = clip;
		source.volume = volume;
		source.Play();
		Destroy (go, clip.length);
	}
	
	

}
