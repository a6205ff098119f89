/*
 * Launches a pooled hero bullet along negative z and steers it in x and y at 40 units per second
 * toward the object that was tagged EnemyM when the bullet was launched. OnEnable re-runs Start so
 * a reused bullet launches again, and OnDisable clears its velocity and spin so that launch starts
 * from rest. A hit on a BulletDestroyer only deactivates the bullet; any other hit also sends
 * ParticleBin a five-shade burst based on the bullet's colour.
 */
using UnityEngine;
using PriraRo;

public class HeroBullet : MonoBehaviour {

	public int bulletForce;
	public float damage;
	GameObject enemy;
	Vector3 tempBullet;
	
	private ParticleBin particleBin;
	void Start () {
			particleBin=GameObject.Find("RecycledParticles").GetComponent<ParticleBin>();
			rigidbody.velocity=new Vector3(0,0,-bulletForce);
			// Only one enemy is found per launch; if none is tagged EnemyM, Update leaves the
			// bullet flying straight.
			enemy=GameObject.FindWithTag("EnemyM");
	}
	
	void OnEnable()
	{
		Start();
	}
	
	void OnDisable()
	{
		rigidbody.velocity=Vector3.zero;
		rigidbody.angularVelocity=Vector3.zero;
		rigidbody.Sleep();
	}
	
	void Update()
	{
		if(enemy!=null)
		{
			tempBullet=Vector3.MoveTowards(transform.position,enemy.transform.position,40*Time.deltaTime);
		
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
			Color[] fxColor=new Color[5];
			fxColor[0]=Colors.ColorFromHSV(tempHSV.H,tempHSV.S,tempHSV.V,1);
			fxColor[1]=Colors.ColorFromHSV(tempHSV.H+20,tempHSV.S,tempHSV.V,0.9f);
			fxColor[2]=Colors.ColorFromHSV(tempHSV.H+40,tempHSV.S,tempHSV.V,0.7f);
			fxColor[3]=Colors.ColorFromHSV(tempHSV.H+60,tempHSV.S,tempHSV.V,0.5f);
			fxColor[4]=Colors.ColorFromHSV(tempHSV.H+80,tempHSV.S,tempHSV.V,0.3f);
	
			particleBin.SetParticle(col.transform.position,col.transform.rotation,fxColor,ParticleBin.HeroOrEnemy.Hero,col.transform);
			gameObject.SetActive(false);
		}
	}
}
