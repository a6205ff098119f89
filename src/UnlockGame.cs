/*
 * On Start, sets five PlayerPrefs flags to 1: MaxSurvival, MassiveDestroyer, GemCollector,
 * Machine2 and Machine3, then logs that the game is unlocked.
 */
using UnityEngine;

public class UnlockGame : MonoBehaviour {
	
	private void UnlockAll () {
		UnlockMaxSurvival();
		UnlockMassiveDestroyer();
		UnlockGemCollector();
		UnlockMachine2();
		UnlockMachine3();
		UnityEngine.Debug.Log("The game has been unlocked.");
	}
	
	// Use this for initialization
	void Start () {
		// Runs once when the object starts, so any scene holding this component unlocks all five
		// flags in the saved preferences.
		UnlockAll();
	}
	
	private void UnlockMaxSurvival () {
		PlayerPrefs.SetInt("MaxSurvivalUnlocked", 1);
	}
	
	private void UnlockMassiveDestroyer () {
		PlayerPrefs.SetInt("MassiveDestroyerUnlocked", 1);
	}
	
	private void UnlockGemCollector () {
		PlayerPrefs.SetInt("GemCollectorUnlocked", 1);
	}
	
	/// Machine 2 and 3.
	
	private void UnlockMachine2 () {
		PlayerPrefs.SetInt("Machine2Unlocked", 1);
	}
	private void UnlockMachine3 () {
		PlayerPrefs.SetInt("Machine3Unlocked", 1);
	}
}
