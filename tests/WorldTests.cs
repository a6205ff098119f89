/*
 * Tests scene behaviour by loading a scene through the SceneTest base, advancing time with
 * Host.Step in 1/60-second frames or Run for longer spans, and then checking audio, colours,
 * rotation, text and saved preferences. PlayerPrefs values are set before Load or before the
 * component that reads them is added.
 */
using System;
using System.Collections.Generic;
using PriraRo;
using UnityEngine;
using Xunit;

public class WorldTests : SceneTest
{
	[Fact]
	public void MusicStartsRampedUpAndChangesSong()
	{
		Load();
		Host.Step(1f / 60f);
		AudioSource audio = scene.music.audio;
		Assert.Equal(new object[] { "Song0", 0.5f }, new object[] { audio.clip.name, audio.volume });
		// The first frame leaves pitch near 0.1, and one more second brings it to exactly 1.
		Assert.InRange(audio.pitch, 0.09f, 0.11f);
		Run(1f);
		Assert.Equal(1f, audio.pitch);

		scene.music.StartCoroutine(scene.music.ChangeSong(1));
		Run(0.5f);
		Assert.Equal("Song0", audio.clip.name);
		// Half a second into the change, the old song is still playing at a lowered pitch; two
		// seconds later the new clip plays at full pitch.
		Assert.InRange(audio.pitch, 0.3f, 0.7f);
		Run(2f);
		Assert.Equal(new object[] { "Song1", 1f }, new object[] { audio.clip.name, audio.pitch });
	}

	[Fact]
	public void MusicPlaysQueuedRequestsInOrder()
	{
		Load();
		Run(1f);
		AudioSource audio = scene.music.audio;
		scene.music.StartCoroutine(scene.music.ChangeSong(1));
		scene.music.StartCoroutine(scene.music.ChangeSong(0));
		List<string> played = new List<string> { audio.clip.name };
		// 300 frames of 1/60 s make five seconds, enough for both queued changes; only changes of
		// clip name are recorded, so the list gives the play order.
		for (int frame = 0; frame < 300; frame++)
		{
			Host.Step(1f / 60f);
			if (audio.clip.name != played[played.Count - 1])
			{
				played.Add(audio.clip.name);
			}
		}
		Assert.Equal(new[] { "Song0", "Song1", "Song0" }, played);
		Assert.Equal(1f, audio.pitch);
	}

	[Fact]
	public void SoundEffectsPlayAtHalfTheSavedVolume()
	{
		PlayerPrefs.SetFloat("sFX", 0.8f);
		Load();
		Host.Step(1f / 60f);
		AudioSource[] sources = scene.soundFX.GetComponentsInChildren<AudioSource>();
		Assert.Equal(6, sources.Length);
		// Volume is half the saved sFX value: 0.8 gives 0.4, and 0.6 gives 0.3.
		Assert.All(sources, s => Assert.Equal(0.4f, s.volume));
		scene.soundFX.SetSoundFXVolumes(0.6f);
		Assert.All(sources, s => Assert.Equal(0.3f, s.volume));
	}

	[Fact]
	public void HueSpinnerStepsFiveDegreesASecond()
	{
		Load();
		Assert.Equal(Colors.ColorFromHSV(5f, 1f, 1f), scene.spinner.renderer.material.color);
		Run(1f);
		// Hue is 5 degrees right after Load and 10 degrees one second later.
		Assert.Equal(Colors.ColorFromHSV(10f, 1f, 1f), scene.spinner.renderer.material.color);
	}

	[Fact]
	public void FpsShowsTheAverageFrameRateOrSwitchesOffWithoutText()
	{
		Load();
		Run(0.6f);
		Assert.Equal("60.00", scene.fps.guiText.text);

		// An FPS on an object with no text disables itself after one frame.
		FPS alone = new GameObject("FPS alone").AddComponent<FPS>();
		Host.Step(1f / 60f);
		Assert.False(alone.enabled);
	}

	[Fact]
	public void ScriptRotateSpinsAboutItsAxis()
	{
		Load();
		Run(1f);
		Vector3 forward = scene.rotator.transform.rotation * new Vector3(0f, 0f, 1f);
		Assert.Equal(0f, forward.y, 4);
		// After one second the forward axis stays level and has turned 100 degrees about the
		// vertical.
		Assert.Equal(100f, MathF.Atan2(forward.x, forward.z) * 180f / MathF.PI, 2);
	}

	[Fact]
	public void DestroyIfSwitchesOffAfterItsTimeAgainAtEachEnable()
	{
		Load();
		scene.hero.Fire(0f);
		GameObject bullet = Live<HeroBullet>()[0].gameObject;
		Run(0.9f);
		Assert.True(bullet.activeSelf);
		Run(0.2f);
		Assert.False(bullet.activeSelf);
		// Firing again reuses the same inactive bullet and starts its window between 0.9 and 1.1
		// seconds over again.
		scene.hero.Fire(0f);
		Assert.True(bullet.activeSelf);
		Run(0.9f);
		Assert.True(bullet.activeSelf);
		Run(0.2f);
		Assert.False(bullet.activeSelf);
	}

	[Fact]
	public void UnlockGameSetsTheUnlockKeysAndPrefBombWipesThem()
	{
		GameObject prefs = new GameObject("prefs");
		PlayerPrefs.SetFloat("sFX", 0.3f);
		prefs.AddComponent<UnlockGame>();
		Host.Step(1f / 60f);
		string[] keys = { "MaxSurvivalUnlocked", "MassiveDestroyerUnlocked", "GemCollectorUnlocked", "Machine2Unlocked", "Machine3Unlocked" };
		Assert.All(keys, k => Assert.Equal(1, PlayerPrefs.GetInt(k)));

		prefs.AddComponent<PrefBomb>();
		Host.Step(1f / 60f);
		Assert.All(keys, k => Assert.Equal(0, PlayerPrefs.GetInt(k)));
		// The 0.5 default comes back instead of the 0.3 set earlier, so the key was deleted.
		Assert.Equal(0.5f, PlayerPrefs.GetFloat("sFX", 0.5f));
	}
}
