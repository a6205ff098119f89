/*
 * Sets every child AudioSource to half the effects volume, e.g. 0.8 becomes 0.4, first from the
 * saved sFX preference and later through SetSoundFXVolumes.
 */
using UnityEngine;

public class SoundFXVolume : MonoBehaviour {

	AudioSource[] audioSources;
	
	// Use this for initialization
	void Start () {
		audioSources = GetComponentsInChildren<AudioSource>();
		foreach (AudioSource source in audioSources) {
			// A missing sFX key reads as 0, which mutes every source.
			source.volume = PlayerPrefs.GetFloat("sFX")/2f;
		}
	}

	public void SetSoundFXVolumes(float value) {
		foreach (AudioSource source in audioSources) {
			source.volume = value/2f;
		}
	}
	
}
