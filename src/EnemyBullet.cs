/*
 * Launches a pooled enemy bullet and turns its hits into particle bursts. Start zeroes the
 * velocity and then pushes the bullet forward. Cannon bullets get a relative force with equal
 * local y and z parts; other bullets get an instant velocity change along local z and then home in
 * on the HeroM object. On a hit the bullet deactivates itself for reuse. Only a hit on a
 * non-BulletDestroyer also spawns a burst at the other collider.
 */
using UnityEngine;
using PriraRo;

public class EnemyBullet : MonoBehaviour {
	
	public Transform fx;
	public int bulletForce;
	public float damage;
	public bool isCannon;
	GameObject hero;
	Vector3 tempBullet;
	private ParticleBin particleBin;
	
	private bool isReady;
	
	void Start () 
	{
			
		if(isCannon)
		{
			rigidbody.velocity=Vector3.zero;
			rigidbody.AddRelativeForce(0,bulletForce,bulletForce);
		}
		else
		{
			rigidbody.velocity=Vector3.zero;
			rigidbody.AddRelativeForce(0,0,bulletForce,ForceMode.VelocityChange);	
		}
		if(particleBin==null)
		{
			particleBin=GameObject.Find("RecycledParticles").GetComponent<ParticleBin>();
		}
		if(hero==null)
		{
			hero=GameObject.FindWithTag("HeroM");
		}
		isReady=true;
	}
	
	/// <summary>
	/// The engine calls Start itself after the first OnEnable, so only a reuse launches from here;
	/// launching twice would double the force.
	/// </summary>
	void OnEnable()
	{
		if(isReady)
		{
			Start();
		}
	}
	
	void FixedUpdate()
	{
		// Moves at most 50 units per second toward the hero in x and y only, keeping its own z.
		if(hero!=null && !isCannon && gameObject.activeSelf)
		{
			tempBullet=Vector3.MoveTowards(transform.position,hero.transform.position,50*Time.deltaTime);
		
			transform.position=new Vector3(tempBullet.x,tempBullet.y,transform.position.z);
		}
	}
	
	void OnTriggerEnter(Collider col)
	{		
		if(col.transform.tag=="BulletDestroyer")
		{
			gameObject.SetActive(false);
		}
		else
		{
			HSV tempHSV=new HSV();
			tempHSV=Colors.ColorToHSV(gameObject.renderer.material.color);
			// Five shades step the hue by 20 degrees and fade from alpha 1 to 0.3; a hue of 350
			// gives 350, 10, 30, 50 and 70, because the colour conversion wraps hues past 360.
			Color[] fxColor=new Color[5];
			fxColor[0]=Colors.ColorFromHSV(tempHSV.H,tempHSV.S,tempHSV.V,1);
			fxColor[1]=Colors.ColorFromHSV(tempHSV.H+20,tempHSV.S,tempHSV.V,0.9f);
			fxColor[2]=Colors.ColorFromHSV(tempHSV.H+40,tempHSV.S,tempHSV.V,0.7f);
			fxColor[3]=Colors.ColorFromHSV(tempHSV.H+60,tempHSV.S,tempHSV.V,0.5f);
			fxColor[4]=Colors.ColorFromHSV(tempHSV.H+80,tempHSV.S,tempHSV.V,0.3f);
	
			particleBin.SetParticle(col.transform.position,col.transform.rotation,fxColor,ParticleBin.HeroOrEnemy.Enemy,col.transform);
			gameObject.SetActive(false);
		}
	}
}
