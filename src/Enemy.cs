/*
 * Drives one enemy from spawn to removal. Awake finds the shared audio objects, builds one bullet
 * Recycler per bullet prefab, looks up the gun transforms by name and registers a random intro
 * clip and the play clips. Start runs PlayLoop, which slides the enemy onto a looping path, starts
 * the one firing coroutine chosen by shootMode, and then follows the path each physics step while
 * life stays above zero. Hero bullets lower life; at zero, Die lets physics fling the body,
 * notifies the "code" object, then clears every bullet pool and destroys the enemy. gunsActive and
 * holdFire stop the firing loops, and hasDied lets Die or Eliminate run their teardown only once.
 */
using UnityEngine;
using System.Collections;
using PriraRo;

public class Enemy : MonoBehaviour {
	/// <summary>
	/// With more than one prefab, gun i draws from pool i, so bullet needs at least as many entries
	/// as gunLocator; with exactly one prefab, every gun shares that pool.
	/// </summary>
	public Transform[] bullet;
	public string[] gunLocator;
	/// <summary>
	/// In ShootLoop and ShootPinPon this is the pause after each single shot; in ShootMass it is
	/// the pause after each full volley.
	/// </summary>
	public float shootInterval = 0.1f;
	public AnimationClip[] animationInt;
	public AnimationClip[] animationPlay;
	public ShootMode shootMode;
	
	AudioSource hitAudio;
	AudioSource shootAudio;
	AudioSource dieAudio;
	
	Synthesizer hitAudioS;
	Synthesizer shootAudioS;
	Synthesizer dieAudioS;
	
	[System.Serializable]
	public enum ShootMode{SLoop,SPinPon,SMass}
	
	/// <summary>
	/// Gun transforms in the same order as gunLocator, so g[i] and pool i belong to the same gun.
	/// </summary>
	Transform[] g;
	/// <summary>
	/// Path parameter; it starts at 0 and grows by 0.01 per physics step.
	/// </summary>
	float sequence=0f;
	private Recycler[] bulletRecyclers;
	
	/// <summary>
	/// Public, but PlayLoop overwrites it with a random ratio before it is used.
	/// </summary>
	public float randConst1;
	float randConst2;
	public float life;
	public bool has2Materials;
	/// <summary>
	/// The firing loops test gunsActive once per full cycle; holdFire ends a cycle partway through.
	/// </summary>
	bool gunsActive=true;
	bool holdFire;
	
	bool hasDied;
	
	/// <summary>
	/// Every path point gets this z, which is also the z of the entry slide's start point.
	/// </summary>
	float zPosition=-100f;
	
	/// <summary>
	/// Running hue in degrees for bullet colours, shared by whichever firing coroutine runs.
	/// </summary>
	float hueValue;
	Color tempColor;
	
	void Awake()
	{	
		// GameObject.Find returns null when no object has that name, so these three objects must
		// be in the scene before any enemy wakes.
		hitAudio=GameObject.Find("HitEnemy").GetComponent<AudioSource>();
		shootAudio=GameObject.Find("BulletEnemy").GetComponent<AudioSource>();
		dieAudio=GameObject.Find("DieEnemy").GetComponent<AudioSource>();
		
		hitAudioS=GameObject.Find("HitEnemy").GetComponent<Synthesizer>();
		shootAudioS=GameObject.Find("BulletEnemy").GetComponent<Synthesizer>();
		dieAudioS=GameObject.Find("DieEnemy").GetComponent<Synthesizer>();
		
		// The synthesizers are shared scene objects, so each enemy's Awake applies these presets
		// to them again.
		SynthesizerPresets.LaserLessPich(shootAudioS);
		SynthesizerPresets.HitLonger(hitAudioS);
		SynthesizerPresets.Explosion(dieAudioS);
		
		bulletRecyclers=new Recycler[bullet.Length];
		
		for(int i=0;i <= bullet.Length-1;i++)
		{
			bulletRecyclers[i]=new Recycler(bullet[i].gameObject,TypeOfRecycler.Bullets);
		}
		
		g=new Transform[gunLocator.Length];
		for(int i=0; i <= gunLocator.Length-1;i++){
			// A missing gun name leaves a null entry here, which fails the first time that gun
			// fires.
			g[i]=transform.FindChild(gunLocator[i]);
		}
		
		// The integer Random.Range excludes its upper bound, so any clip in animationInt can be
		// chosen.
		animation.AddClip(animationInt[Random.Range(0,animationInt.Length)],"intro");
		
		for(int i=0; i <= animationPlay.Length-1;i++){
			// The play clips are registered under the names play0, play1 and so on, in array
			// order.
			animation.AddClip(animationPlay[i],"play" + i.ToString());
		}
		
		// The integer overload gives a starting hue from 0 to 359, so enemies begin with different
		// bullet colours.
		hueValue=Random.Range(0,360);
	}
	
	/// <summary>
	/// Tears the enemy down without Die's physics, sound or notice, for example when it must be
	/// cleared from the scene.
	/// </summary>
	public IEnumerator Eliminate()
	{
		if(!hasDied)
		{
			gunsActive=false;
			holdFire=true;
			hasDied=true;
			// The new tag takes the enemy out of searches for the live enemy tag.
			tag="EnemyDead";
			
			for(int i=0; i <= bulletRecyclers.Length-1;i++)
			{
				// Waits for each pool to finish clearing before starting the next; the enemy is
				// destroyed only after all pools are empty.
				yield return StartCoroutine(bulletRecyclers[i].EliminateAllStepByStep());
			}
			
			DestroyObject(gameObject);
			yield return true;
		}
		yield return true;
	}	

	void Start()
	{
		StartCoroutine(PlayLoop());
	}
	
	IEnumerator PlayLoop()
	{
		// The numerator is 0 to 99 and the denominator 1 to 99, so the ratio lies between 0 and
		// 99; for example 50/25 gives 2. The path's shape depends on this ratio.
		randConst1 = (float)Random.Range(0,100)/(float)Random.Range(1,100);
		randConst2 = randConst1;
		
		// Slides in from (-400,0,-100) to the path point for the current sequence; at sequence 0
		// that point is (-43, 60, zPosition). Firing starts only after the slide ends.
		yield return StartCoroutine(MoveFromTo(new Vector3(-400,0,-100),new Vector3(60*Mathf.Cos(randConst1*sequence)*Mathf.Sin(sequence)-43, 60* Mathf.Cos(randConst2*sequence)*Mathf.Cos(sequence),zPosition),0.01f));
		
		// The chosen firing coroutine runs alongside this loop and stops on its own once
		// gunsActive goes false.
		switch(shootMode)
		{
			case ShootMode.SLoop:
				StartCoroutine(ShootLoop());
			break;
			
			case ShootMode.SPinPon:
				StartCoroutine(ShootPinPon());
			break;
			
			case ShootMode.SMass:
				StartCoroutine(ShootMass());
			break;
		}
			
		// Once life drops to zero the loop stops setting the position, so the rigidbody that Die
		// releases can move the body freely.
		while(life>0)
		{
			sequence+=0.01f;
			// x = 60·cos(k·t)·sin(t) − 43 and y = 60·cos(k·t)·cos(t), with k = randConst1 and t =
			// sequence, so the path stays within 60 units of (-43, 0).
			transform.position=new Vector3(60*Mathf.Cos(randConst1*sequence)*Mathf.Sin(sequence)-43, 60* Mathf.Cos(randConst2*sequence)*Mathf.Cos(sequence),zPosition);
			// One step per physics tick, so the path speed follows the fixed timestep and not the
			// frame rate.
			yield return new WaitForFixedUpdate();
		}
		
		yield return null;
	}
	
	#region All Posibles Shooting Combinations
	//Shoot GunsIn order Until the end then again in Order
	IEnumerator ShootLoop()
	{
		// Each shot takes the recycler's next bullet, moves the hue forward by deltaTime×100
		// degrees (about 1.7 at 60 frames per second), tints the bullet, places it at the gun and
		// plays the shot sound.
		while(gunsActive)
		{
			if(bullet.Length>1)
			{
				for(int i = 0;i <= gunLocator.Length-1 && !holdFire;i++)
				{
					
					GameObject currentBullet=bulletRecyclers[i].nextFree;
					
					hueValue=(Time.deltaTime*100+hueValue)%360;
					tempColor=Colors.ColorFromHSV(hueValue,1,1,0.7f);
					
					currentBullet.renderer.material.color=tempColor;
					currentBullet.transform.position=g[i].position;
					currentBullet.transform.rotation=g[i].rotation;
					shootAudio.Play();
					yield return new WaitForSeconds(shootInterval);
					
				}
			}
			// With a single shared pool, a bullet's second material gets the opposite hue; hue 100
			// gives 280.
			if(bullet.Length==1)
			{
				for(int i = 0;i <= gunLocator.Length-1 && !holdFire;i++)
				{
					
					GameObject currentBullet=bulletRecyclers[0].nextFree;
					
					hueValue=(Time.deltaTime*100+hueValue)%360;
					tempColor=Colors.ColorFromHSV(hueValue,1,1,0.7f);
					
					if(has2Materials){
						currentBullet.renderer.materials[1].color=Colors.ColorFromHSV((hueValue+180)%360,1,1,0.7f);
					}
					
					currentBullet.renderer.material.color=tempColor;
					currentBullet.transform.position=g[i].position;
					currentBullet.transform.rotation=g[i].rotation;
					shootAudio.Play();
					yield return new WaitForSeconds(shootInterval);
				}
			}
		}
		
		yield return null;
	}
	
	//Shoot Guns In Order Until the end then Shoot them from end to beginning
	IEnumerator ShootPinPon()
	{
		// Fires guns 0 to last and then last to 0, so the end gun fires twice in a row at the
		// turn, and gun 0 does the same at the start of each new cycle.
		while(gunsActive)
		{
			if(bullet.Length>1)
			{
				for(int i = 0;i <= gunLocator.Length-1 && !holdFire;i++)
				{
					
					GameObject currentBullet=bulletRecyclers[i].nextFree;
					
					hueValue=(Time.deltaTime*100+hueValue)%360;
					tempColor=Colors.ColorFromHSV(hueValue,1,1,0.7f);
					
					currentBullet.renderer.material.color=tempColor;
					currentBullet.transform.position=g[i].position;
					currentBullet.transform.rotation=g[i].rotation;
					shootAudio.Play();
					yield return new WaitForSeconds(shootInterval);
					
				}
				for(int i = gunLocator.Length-1;i >= 0 && !holdFire;i--)
				{
					
					GameObject currentBullet=bulletRecyclers[i].nextFree;
					
					hueValue=(Time.deltaTime*100+hueValue)%360;
					tempColor=Colors.ColorFromHSV(hueValue,1,1,0.7f);
					
					currentBullet.renderer.material.color=tempColor;
					currentBullet.transform.position=g[i].position;
					currentBullet.transform.rotation=g[i].rotation;
					shootAudio.Play();
					yield return new WaitForSeconds(shootInterval);
				}
			}
			if(bullet.Length==1)
			{
				for(int i = 0;i <= gunLocator.Length-1 && !holdFire;i++)
				{
					
					GameObject currentBullet=bulletRecyclers[0].nextFree;
					
					hueValue=(Time.deltaTime*100+hueValue)%360;
					tempColor=Colors.ColorFromHSV(hueValue,1,1,0.7f);
					
					currentBullet.renderer.material.color=tempColor;
					currentBullet.transform.position=g[i].position;
					currentBullet.transform.rotation=g[i].rotation;
					shootAudio.Play();
					yield return new WaitForSeconds(shootInterval);
				}
				
				for(int i = gunLocator.Length-1;i >= 0 && !holdFire;i--)
				{
					
					GameObject currentBullet=bulletRecyclers[0].nextFree;
					
					hueValue=(Time.deltaTime*100+hueValue)%360;
					tempColor=Colors.ColorFromHSV(hueValue,1,1,0.7f);
					
					currentBullet.renderer.material.color=tempColor;
					currentBullet.transform.position=g[i].position;
					currentBullet.transform.rotation=g[i].rotation;
					shootAudio.Play();
					yield return new WaitForSeconds(shootInterval);
				}
			}
		}
		
		yield return null;
	}
	
	//Shoot All Guns Simultaneously
	IEnumerator ShootMass()
	{
		// One hue is chosen per volley, so every bullet in a volley has the same colour, and all
		// guns fire with no pause between them.
		while(gunsActive)
		{
			hueValue=(Time.deltaTime*100+hueValue)%360;
			tempColor=Colors.ColorFromHSV(hueValue,1,1,0.7f);

			
			if(bullet.Length>1)
			{
				for(int i = 0;i <= gunLocator.Length-1 && !holdFire;i++)
				{
					GameObject currentBullet=bulletRecyclers[i].nextFree;
					
					currentBullet.renderer.material.color=tempColor;
					currentBullet.transform.position=g[i].position;
					currentBullet.transform.rotation=g[i].rotation;
					shootAudio.Play();
					
				}
			}
			if(bullet.Length==1)
			{
				for(int i = 0;i <= gunLocator.Length-1 && !holdFire;i++)
				{
					
					GameObject currentBullet=bulletRecyclers[0].nextFree;
					
					currentBullet.renderer.material.color=tempColor;
					currentBullet.transform.position=g[i].position;
					currentBullet.transform.rotation=g[i].rotation;
					shootAudio.Play();
				}
			}
			yield return new WaitForSeconds(shootInterval);
		}
		yield return null;
	}
	#endregion
	
	#region Die
	/// <summary>
	/// The hit sound plays for any trigger, but only a HeroBullet reduces life. After death, later
	/// triggers still call Die, and hasDied stops it from running again.
	/// </summary>
	void OnTriggerEnter(Collider c)
	{
		hitAudio.Play();
		
		if(c.gameObject.GetComponent<HeroBullet>()!=null)
		{
			life-=c.gameObject.GetComponent<HeroBullet>().damage;
		}
		
		if(life<=0)
		{
			gunsActive=false;
			StartCoroutine(Die());
		}
	}
		
	IEnumerator Die()
	{
		if(!hasDied)
		{
			holdFire=true;
			gunsActive=false;
			hasDied=true;
			tag="EnemyDead";
			
			// Turns the body over to physics with gravity and a random impulse and spin of up to
			// 100 on each axis.
			rigidbody.useGravity=true;
			rigidbody.isKinematic=false;
			rigidbody.AddForce(new Vector3(Random.Range(-100f,100f),Random.Range(-100f,100f),Random.Range(-100f,100f)),ForceMode.Impulse);
			rigidbody.AddTorque(new Vector3(Random.Range(-100f,100f),Random.Range(-100f,100f),Random.Range(-100f,100f)),ForceMode.Impulse);
			
			animation.Stop();
			
			// Reports the x position of the death to the "code" object; Find returns null if no
			// object has that name, and the call then throws.
			GameObject.Find("code").SendMessage("EnemyDied",transform.position.x,SendMessageOptions.DontRequireReceiver);
			
			dieAudio.Play();
			
			// The enemy falls for 15 seconds before its bullet pools are cleared and the object is
			// destroyed.
			yield return new WaitForSeconds(15);

			for(int i=0; i <= bulletRecyclers.Length-1;i++)
			{
				yield return StartCoroutine(bulletRecyclers[i].EliminateAllStepByStep());
			}
			DestroyObject(gameObject);
			
			yield return true;
		}
		yield return true;
	}
	#endregion
	
	#region Move Functions
	
	/// <summary>
	/// Moves from a toward b in steps of 0.02, about 50 in all, waiting `time` seconds after each.
	/// The last position set lies just short of b; PlayLoop then sets the exact path point.
	/// </summary>
	IEnumerator MoveFromTo(Vector3 a,Vector3 b,float time)
	{
		float count=0;
		while(count<1)
		{
			transform.position=Vector3.Lerp(a,b,count);
			count+=0.02f;
			yield return new WaitForSeconds(time);
		}
		yield return true;
	}
	
	#endregion
}
