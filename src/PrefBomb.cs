using UnityEngine;

public class PrefBomb : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Wipes all saved PlayerPrefs, including settings and unlocks, whenever this object
		// starts.
		PlayerPrefs.DeleteAll();
		Debug.Log("PlayerPrefs have been destroyed.");
	}
}
