/*
 * Plays background music on the attached AudioSource, ramping pitch from 0 up to 1 at start.
 * ChangeSong ramps it down to 0, swaps the clip and ramps it back up. Each ramp waits while the
 * other's flag is set, and queued song indices play in order through one running ChangeSong loop.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MusicPlayer : MonoBehaviour {

	
	public AudioClip[] songs;
	
	private bool isSlowingDown = false;
	private bool isSpeedingUp = false;
	
	private bool isChangingSong = false;
	private Queue songQueue;
	
	void Start() {
		
		
		songQueue = new Queue();
		audio.clip = songs[0];
		audio.pitch = 0f;
		// Volume comes from the saved sM preference, defaulting to 0.5.
		audio.volume = PlayerPrefs.GetFloat("sM", 0.5f);
		audio.Play();
		StartCoroutine(SpeedUpPitchToOne());
		
	}
	
	IEnumerator SlowDownPitchToZero() {
		
		isSlowingDown = true;
		while (isSpeedingUp == true) {
			yield return new WaitForSeconds(0.1f);
		}
		
		// Drops pitch by 0.1 every 0.1s, so from 1 it reaches zero in about a second.
		while (audio.pitch > 0.1f) {
			audio.pitch = audio.pitch - 0.1f;
			yield return new WaitForSeconds(0.1f);
		}
		
		audio.pitch = 0f;		
		isSlowingDown = false;
		
		yield return null;
	}
	IEnumerator SpeedUpPitchToOne() {
		
		isSpeedingUp = true;
		
		while (isSlowingDown == true) {
			yield return new WaitForSeconds(0.1f);
		}
		
		audio.pitch = 0f;
		while (audio.pitch < 0.9f) {
			audio.pitch = audio.pitch + 0.1f;
			yield return new WaitForSeconds(0.1f);
		}
		
		audio.pitch = 1f;
		isSpeedingUp = false;

		yield return null;
	}
	
	public IEnumerator ChangeSong(int index) {
		songQueue.Enqueue(index);
		// Only the first caller runs the loop; later calls just enqueue and return, and that loop
		// picks up their index.
		if (isChangingSong != true) {
			isChangingSong = true;
			while (songQueue.Count != 0) {
				yield return StartCoroutine(SlowDownPitchToZero());
				audio.clip = songs[(int)songQueue.Dequeue()];
				audio.Play();
				yield return StartCoroutine(SpeedUpPitchToOne());
			}
			isChangingSong = false;
		}
		yield return null;
	}
}
