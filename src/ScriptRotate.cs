/*
 * Rotates this object forever by speedOfRotation degrees every 0.05s (20 steps a second), about
 * local x when xyz is 1, y when 2, and z for any other value.
 */
using UnityEngine;
using System.Collections;

public class ScriptRotate : MonoBehaviour {

	public int xyz; 
	public float speedOfRotation;
	
	// Use this for initialization
	void Start () {
		StartCoroutine(Rotate());
	}
	
	IEnumerator Rotate () { 
		while (true ) {
			if ( xyz == 1 ) {
				transform.Rotate(new Vector3(1f, 0f, 0f), speedOfRotation);
				yield return new WaitForSeconds( 0.05f );
			} else if ( xyz == 2 ) {
			transform.Rotate(new Vector3(0f, 1f, 0f), speedOfRotation);
				yield return new WaitForSeconds( 0.05f );
			} else {
				transform.Rotate(new Vector3(0f, 0f, 1f), speedOfRotation);
				yield return new WaitForSeconds( 0.05f );
			}
		}
	}
}
