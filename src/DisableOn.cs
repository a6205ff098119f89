/*
 * Each time the object is enabled, waits secondsToDisable seconds, then moves it back under the
 * RecycledParticles object and deactivates it for reuse.
 */
using UnityEngine;
using System.Collections;

public class DisableOn : MonoBehaviour {
	
	public float secondsToDisable;
	private Transform parentOfObject;
	
	void Start()
	{
		parentOfObject = GameObject.Find("RecycledParticles").transform;
	}
	
	void OnEnable () {
		StartCoroutine(WillDisable());
	}
	
	public IEnumerator WillDisable()
	{
		yield return new WaitForSeconds(secondsToDisable);
		transform.parent=parentOfObject;
		gameObject.SetActive(false);
		yield return true;
	}
}
