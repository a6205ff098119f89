/*
 * Tests the sound synthesizer and its parts: the clip it renders and rebuilds, its random presets
 * and the panel that applies them, wave shapes, note and hertz conversion, envelope, tremolo,
 * curve flattening and HSV colours. Only the first three tests load a scene; the rest build the
 * parts directly.
 */
using System;
using System.Linq;
using PriraRo;
using UnityEngine;
using Xunit;

public class SynthesizerTests : SceneTest
{
	[Fact]
	public void SynthesizerRendersItsSoundAndRebuildsOnEnvelopeChange()
	{
		Load();
		Synthesizer synth = scene.panel.synth;
		Assert.Equal(1f, synth.audio.clip.length, 4);

		// 13230 samples are 0.3 s at 44100 Hz; a 440 Hz wave changes sign twice a cycle, about 88
		// times in the first 4410.
		float[] data = new float[13230];
		synth.Reset();
		synth.WriteToBuffer(data);
		int crossings = Enumerable.Range(1, 4410).Count(i => Math.Sign(data[i]) != Math.Sign(data[i - 1]));
		Assert.InRange(crossings, 86, 90); // 440 Hz over 0.1 s
		Assert.InRange(data.Max(Math.Abs), 1.6f, 1.7f); // the punch peak

		AudioClip clip = synth.audio.clip;
		// A longer decay gives a new clip, here 0.6 s longer than the 1 s one.
		synth.Envelope.DecayTime = 1f;
		Assert.NotSame(clip, synth.audio.clip);
		Assert.Equal(1.6f, synth.audio.clip.length, 4);

		// A clip made at 48000 Hz still lasts 1 s, as its length is its samples over its own rate.
		AudioSettings.outputSampleRate = 48000;
		Synthesizer at48k = new GameObject("48k").AddComponent<Synthesizer>();
		AudioSettings.outputSampleRate = 44100;
		synth.Initialize();
		Assert.Equal(1f, at48k.audio.clip.length, 4);
	}

	[Fact]
	public void PresetsSetTheSynthesizerWithinTheirRanges()
	{
		Load();
		Synthesizer synth = scene.panel.synth;
		var presets = new (Action<Synthesizer> preset, float sustainMin, float sustainMax, float decayMin, float decayMax)[]
		{
			(SynthesizerPresets.Explosion, 0.1f, 0.6f, 0f, 1f),
			(SynthesizerPresets.Coin, 0f, 0.1f, 0.1f, 0.5f),
			(SynthesizerPresets.Powerup, 0.1f, 0.6f, 0.1f, 0.7f),
			(SynthesizerPresets.PowerupFaster, 0.1f, 0.3f, 0.1f, 0.4f),
			(SynthesizerPresets.Blip, 0.01f, 0.1f, 0f, 0.1f),
			(SynthesizerPresets.Jump, 0.1f, 0.3f, 0f, 0.3f),
			(SynthesizerPresets.Laser, 0.1f, 0.3f, 0f, 0.4f),
			(SynthesizerPresets.LaserLessPich, 0.1f, 0.3f, 0f, 0.4f),
			(SynthesizerPresets.Hit, 0f, 0.1f, 0.1f, 0.2f),
			(SynthesizerPresets.HitLonger, 0.2f, 0.3f, 0.2f, 0.3f),
		};
		foreach (var p in presets)
		{
			// Presets are random, so each runs 20 times; the clip must match the envelope's total
			// time and the start pitch, a note number, stay within 0.2 to 0.9 of 127.
			for (int i = 0; i < 20; i++)
			{
				p.preset(synth);
				Assert.InRange(synth.Envelope.SustainTime, p.sustainMin, p.sustainMax);
				Assert.InRange(synth.Envelope.DecayTime, p.decayMin, p.decayMax);
				Assert.Equal(synth.Envelope.TotalTime, synth.audio.clip.length, 1e-4f);
				Assert.InRange(synth.Frequency.Variation[0].value, 0.2f * 127f, 0.9f * 127f);
			}
		}

		int flattened = 0;
		// Explosion flattens its pitch in roughly a quarter to three quarters of runs; then the
		// second key lies at 0.2 to 0.5, the first leaves along the straight slope to it, and the
		// second leaves flat.
		for (int i = 0; i < 100; i++)
		{
			SynthesizerPresets.Explosion(synth);
			AnimationCurve pitch = synth.Frequency.Variation;
			if (pitch[1].time < 1f)
			{
				flattened++;
				Assert.InRange(pitch[1].time, 0.2f, 0.5f);
				Assert.Equal((pitch[1].value - pitch[0].value) / pitch[1].time, pitch[0].outTangent, 3);
				Assert.Equal(0f, pitch[1].outTangent);
			}
		}
		Assert.InRange(flattened, 25, 75);
	}

	[Fact]
	public void PanelClickAppliesThatPresetAndPlaysIt()
	{
		Load();
		// Host.Click makes the "Hit" button answer true, so the next step applies that preset,
		// with no attack and a decay of 0.1 to 0.2 s, and plays it.
		Host.Click("Hit");
		Host.Step(1f / 60f);
		Synthesizer synth = scene.panel.synth;
		Assert.Equal(0f, synth.Envelope.AttackTime);
		Assert.InRange(synth.Envelope.DecayTime, 0.1f, 0.2f);
		Assert.True(synth.audio.isPlaying);
	}

	[Fact]
	public void WaveFormsHaveTheirShapes()
	{
		// Phases run from 0 to 1: sine goes from -1 at 0 to 1 at 0.5, sawtooth is 2p - 1, and
		// triangle rises as 4p - 1 to its peak at 0.5.
		WaveForm wave = WaveForm.Create(WaveForm.Type.Sine);
		Assert.Equal(new[] { -1f, 0f, 1f }, new[] { 0f, 0.25f, 0.5f }.Select(wave.Sample));
		wave.SetAs(WaveForm.Type.Sawtooth);
		Assert.Equal(new[] { -0.5f, 0.5f }, new[] { 0.25f, 0.75f }.Select(wave.Sample));
		wave.SetAs(WaveForm.Type.Triangle);
		Assert.Equal(new[] { -0.5f, 1f, 0f }, new[] { 0.125f, 0.5f, 0.75f }.Select(wave.Sample));
		wave.SetAs(WaveForm.Type.Square);
		Assert.Equal(new[] { -1f, 1f }, new[] { 0.25f, 0.75f }.Select(wave.Sample));

		// Noise holds one value while the phase rises and takes a new one when it falls back, as
		// from 0.6 to 0.2 and 0.9 to 0.3.
		WaveForm noise = WaveForm.Create(WaveForm.Type.Noise);
		float[] samples = new[] { 0.1f, 0.6f, 0.2f, 0.9f, 0.3f }.Select(noise.Sample).ToArray();
		Assert.Equal(samples[0], samples[1]);
		Assert.Equal(samples[2], samples[3]);
		Assert.NotEqual(samples[3], samples[4]);
		Assert.InRange(samples[2], -1f, 1f);
	}

	[Fact]
	public void FrequencyConvertsMidiNotesAndHertzWithinTheRange()
	{
		// Note 69 is 440 Hz and each 12 notes double it; notes above the range give MaxHertz, and
		// -5 gives 8.18 Hz, the hertz of note 0.
		Assert.Equal(440f, Frequency.MidiNoteNumberToHertz(69f), 3);
		Assert.Equal(880f, Frequency.MidiNoteNumberToHertz(81f), 3);
		Assert.Equal(81f, Frequency.HertzToMidiNoteNumber(880f), 3);
		Assert.Equal(Frequency.MaxHertz, Frequency.MidiNoteNumberToHertz(200f));
		Assert.Equal(8.18f, Frequency.MidiNoteNumberToHertz(-5f), 2);

		Frequency frequency = new Frequency();
		frequency.Variation = AnimationCurve.Linear(0f, 60f, 1f, 200f);
		// The curve gives the note at each time: 60 at 0, which is 261.63 Hz, and 200 at 1,
		// clamped to MaxHertz.
		Assert.Equal(261.63f, frequency.HertzAt(0f), 2);
		Assert.Equal(Frequency.MaxHertz, frequency.HertzAt(1f));
	}

	[Fact]
	public void EnvelopeRisesToItsPunchSustainsAndDecays()
	{
		// The level rises to 1 + 0.7 = 1.7 at 1.7/2.4 of the 0.2 s attack, falls back to 1 by its
		// end at the same slope, holds 1, is 0.5 at 0.8 s and 0 after the end.
		Envelope envelope = new Envelope(0.2f, 0.4f, 0.4f, 0.7f);
		float peak = 0.2f * 1.7f / 2.4f;
		Assert.Equal(0f, envelope.LevelAt(0f));
		Assert.Equal(0.85f, envelope.LevelAt(peak / 2f), 4);
		Assert.Equal(1.7f, envelope.LevelAt(peak), 4);
		Assert.Equal(1f, envelope.LevelAt(0.2f), 4);
		Assert.Equal(1f, envelope.LevelAt(0.5f));
		Assert.Equal(0.5f, envelope.LevelAt(0.8f), 4);
		Assert.Equal(0f, envelope.LevelAt(1.1f));
		Assert.Equal(0.7f, new Envelope(0.2f, 0.4f, 0f, 0.7f).LevelAt(1f));

		// Only the AttackTime change fires TimeChangeEvent; out-of-range values are clamped, -1 to
		// 0 and 2 to 1.
		int changes = 0;
		envelope.TimeChangeEvent += () => changes++;
		envelope.AttackTime = -1f;
		envelope.Punch = 2f;
		Assert.Equal(1, changes);
		Assert.Equal(0f, envelope.AttackTime);
		Assert.Equal(1f, envelope.Punch);
	}

	[Fact]
	public void TremoloDipsByItsDepthAtItsSpeed()
	{
		// Depth 0.5 takes the level from 0.5 up to 1 over half a cycle, 0.75 at a quarter; with
		// depth 0 it stays at 1.
		Tremolo tremolo = new Tremolo(0.5f, 0.5f);
		Assert.Equal(4.757f, tremolo.Hertz, 3);
		Assert.Equal(0.5f, tremolo.Speed, 4);
		Assert.Equal(0.5f, tremolo.Level());
		tremolo.Move(0.25f / tremolo.Hertz);
		Assert.Equal(0.75f, tremolo.Level(), 4);
		tremolo.Move(0.25f / tremolo.Hertz);
		Assert.Equal(1f, tremolo.Level(), 4);
		tremolo.Reset();
		Assert.Equal(0.5f, tremolo.Level());
		Assert.Equal(1f, new Tremolo(0.5f, 0f).Level());
	}

	[Fact]
	public void FlattenMakesACurvePiecewiseLinearWithFlatEnds()
	{
		// Each key's outgoing tangent and the next key's incoming one become the slope between
		// them, 2 then 0, and both ends go flat, so the curve is 1 halfway up the first rise.
		AnimationCurve curve = new AnimationCurve(new Keyframe(0f, 0f, 5f, 5f), new Keyframe(1f, 2f, 5f, 5f), new Keyframe(2f, 2f, 5f, 5f));
		curve.Flatten();
		Assert.Equal(new[] { 0f, 2f, 2f, 0f, 0f, 0f }, Enumerable.Range(0, 3).SelectMany(i => new[] { curve[i].inTangent, curve[i].outTangent }));
		Assert.Equal(1f, curve.Evaluate(0.5f), 4);
	}

	[Fact]
	public void ColorsConvertHsvBothWays()
	{
		// Hue 200 lies between cyan at 180 and blue at 240, so g is 1 - 20/60 = 0.667; with
		// saturation 0 each channel is the value, and 360 and 380 wrap to 0 and 20.
		Assert.Equal(new Color(0.5f, 1f, 0f, 1f), Colors.ColorFromHSV(90f, 1f, 1f));
		Color blue = Colors.ColorFromHSV(200f, 1f, 1f, 0.5f);
		Assert.Equal(new[] { 0f, 0.667f, 1f, 0.5f }, new[] { blue.r, blue.g, blue.b, blue.a }.Select(c => (float)Math.Round(c, 3)));
		Assert.Equal(new Color(0.4f, 0.4f, 0.4f, 1f), Colors.ColorFromHSV(123f, 0f, 0.4f));
		Assert.Equal(new Color(1f, 0f, 0f, 1f), Colors.ColorFromHSV(360f, 1f, 1f));
		Assert.Equal(Colors.ColorFromHSV(20f, 1f, 1f), Colors.ColorFromHSV(380f, 1f, 1f));
		Assert.Equal(new Color(1f, 0f, 0f, 1f), HueSpinner.ColorFromHSV(360f, 1f, 1f));

		// Back to HSV: pink gives hue 330, and grey and black give saturation 0.
		HSV pink = Colors.ColorToHSV(new Color(1f, 0f, 0.5f, 1f));
		Assert.Equal(new[] { 330f, 1f, 1f }, new[] { pink.H, pink.S, pink.V });
		HSV grey = Colors.ColorToHSV(new Color(0.4f, 0.4f, 0.4f, 1f));
		Assert.Equal(new[] { 0f, 0f, 0.4f }, new[] { grey.H, grey.S, grey.V });
		Assert.Equal(0f, Colors.ColorToHSV(new Color(0f, 0f, 0f, 1f)).S);
		Assert.Equal(200f, Colors.ColorToHSV(blue).H, 2);
	}
}
