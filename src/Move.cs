/*
 * Reads two on-screen joysticks each frame. While the right one is tapped once, it sends a Fire
 * message whose colour value steps through -1..1. The left one moves this object inside bounds
 * that Start works out from the screen edges.
 */
using UnityEngine;

public class Move : MonoBehaviour {

	public float speed = 10f;
	private float maxX, minX;
	private float maxY, minY;
	private float shotGap = 0.1f;
	private float timeToShoot;
	private Joystick[] js;
	
	private float bulletColor = -1f;
	
	// Use this for initialization
	void Start () {
		
		timeToShoot = shotGap;
		
		// Bounds are sampled at twice the object's z. Along x, they reach 10% past either screen
		// edge; along y, they run from 15% to 110% of the screen height.
		maxX = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width * 1.1f, 0, transform.position.z*2)).x;
		minX = Camera.main.ScreenToWorldPoint(new Vector3(-Screen.width * 0.1f, 0, transform.position.z*2)).x;
		
		minY = Camera.main.ScreenToWorldPoint(new Vector3(0, Screen.height * 1.1f, transform.position.z*2)).y;
		maxY = Camera.main.ScreenToWorldPoint(new Vector3(0, Screen.height * 0.15f, transform.position.z*2)).y;
		
		js = new Joystick[2];
		js[0] = GameObject.Find("LeftJoystick").GetComponent<Joystick>();
		js[1] = GameObject.Find("RightJoystick").GetComponent<Joystick>();
		
	}
	
	// Update is called once per frame
	void Update () {
		
		// The first shot waits shotGap (0.1s); afterwards the timer resets to 0.04s, so a held tap
		// fires every 0.04s. The timer is not reset when the tap ends.
		if (js[1].tapCount == 1) {
			timeToShoot -= Time.deltaTime;
			
			if ( timeToShoot < 0f) {
				
				// Steps by 0.02 from -1; once past 0.96 it wraps, e.g. 0.98 goes back to -1.
				if (bulletColor <= 0.96f) {
					bulletColor = bulletColor + 0.02f;
				} else {
					bulletColor = -1f;
				}
				
				SendMessage("Fire", bulletColor, SendMessageOptions.DontRequireReceiver);
				
/// Semi autofire
				
				timeToShoot = 0.04f;

			}
			
		}
		
		Vector2 realMove = new Vector2(0f,0f);
		
		
		// Horizontal input is inverted (pushing right gives a negative move) while vertical
		// follows the stick; each part is half the stick value times the frame time.
		if (js[0].position.x < 0f) {
			realMove = new Vector2(realMove.x + 0.5f*js[0].position.x*-1*Time.deltaTime, realMove.y);
		}
		if (js[0].position.x > 0f) {
			realMove = new Vector2(realMove.x - 0.5f*js[0].position.x*Time.deltaTime, realMove.y);
		}
		if (js[0].position.y > 0f) {
			realMove = new Vector2(realMove.x, realMove.y + 0.5f*js[0].position.y*Time.deltaTime);
		}
		if (js[0].position.y < 0f) {
			realMove = new Vector2(realMove.x, realMove.y - 0.5f*js[0].position.y*-1*Time.deltaTime);
		}
		
		
		// A step is taken only while the object is still inside the bound in that direction, so it
		// can overshoot by at most one frame's step.
		if ((realMove.x < 0f && minX < transform.position.x) || (realMove.x > 0f && transform.position.x < maxX )) {
			transform.Translate(new Vector3(realMove.x * speed, 0f, 0f));
		}
		
		if ((realMove.y < 0f && minY < transform.position.y) || (realMove.y > 0f && transform.position.y < maxY )) {
			transform.Translate(new Vector3(0f, realMove.y * speed, 0f));
		}
		
		
	}
}
