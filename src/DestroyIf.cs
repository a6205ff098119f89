/*
 * Deactivates this object `time` seconds after each start or re-enable, using a waiting coroutine.
 */
using UnityEngine;
using System.Collections;
public class DestroyIf : MonoBehaviour{
	
	public int time=10;
	
	void Start()
	{
		StartCoroutine(KillInSecs());
	}
	
	void OnEnable()
	{
		Start();
	}
	
	IEnumerator KillInSecs()
	{
		yield return new WaitForSeconds(time);
		gameObject.SetActive(false);
	}
}
