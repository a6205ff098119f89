/*
 * Randomized sound-effect recipes for a Synthesizer. Each preset first calls Reset, then draws a
 * waveform, a pitch curve over normalized clip time and envelope times. Anything a preset leaves
 * alone keeps its Reset value, such as zero attack and punch. Note numbers come from
 * RandomMidiNoteNumber as fractions of the 0..127 range, so each fraction range also fixes a note
 * range.
 */
using UnityEngine;

public static class SynthesizerPresets
{
    public static void Explosion(Synthesizer synthesizer)
    {
        Reset(synthesizer);

        synthesizer.WaveForm.SetAs(WaveForm.Type.Noise);
        // Start note 63.5..101.6; the end moves up or down by up to 25.4.
        float start = RandomMidiNoteNumber(0.5f, 0.8f);
        float end = start + RandomMidiNoteNumber(-0.2f, 0.2f);
        synthesizer.Frequency.Variation = AnimationCurve.Linear(0f, start, 1f, end);

        // Half the time the pitch reaches its end note in a straight line at normalized time
        // 0.2..0.5, and clamped wrapping holds it there to the end.
        if (RandomBool)
        {
            float punch = Random.Range(0.2f, 0.5f);
            synthesizer.Frequency.Variation.postWrapMode = WrapMode.ClampForever;
            synthesizer.Frequency.Variation.preWrapMode = WrapMode.ClampForever;
            // This keyframe is built without tangents; Flatten then replaces them with
            // straight-line slopes.
            synthesizer.Frequency.Variation.MoveKey(1, new Keyframe(punch, end));
            synthesizer.Frequency.Variation.Flatten();
        }

        // Short 0.02 s attack; punch 0.6..0.8 makes the start peak at 1.6..1.8 times the held
        // level.
        synthesizer.Envelope.AttackTime = 0.02f;
        synthesizer.Envelope.SustainTime = Random.Range(0.1f, 0.6f);
        synthesizer.Envelope.DecayTime = Random.Range(0.0f, 1.0f);
        synthesizer.Envelope.Punch = Random.Range(0.6f, 0.8f);
    }

    public static void Coin(Synthesizer synthesizer)
    {
        Reset(synthesizer);

        // Steady note 76.2..101.6.
        float note = RandomMidiNoteNumber(0.6f, 0.8f);
        synthesizer.Frequency.Variation = AnimationCurve.Linear(0f, note, 1f, note);

        if (RandomBool)
        {
            // The second note lies up to 25.4 notes above or below the first.
            float nextNote = note + RandomMidiNoteNumber(-0.2f, 0.2f);
            float punch = Random.Range(0.2f, 0.4f);
            synthesizer.Frequency.Variation.MoveKey(1, new Keyframe(1f, nextNote));
            // The key at the punch time has an infinite in-tangent, so the pitch holds the first
            // note, jumps to the second there, then stays flat to the end.
            synthesizer.Frequency.Variation.AddKey(new Keyframe(punch, nextNote, float.PositiveInfinity, 0f));
        }

        // The level peaks at 1.3..1.7 during the 0.02 s attack, then decays over 0.1..0.5 s.
        synthesizer.Envelope.AttackTime = 0.02f;
        synthesizer.Envelope.SustainTime = Random.Range(0f, 0.1f);
        synthesizer.Envelope.DecayTime = Random.Range(0.1f, 0.5f);
        synthesizer.Envelope.Punch = Random.Range(0.3f, 0.7f);
    }

    public static void Powerup(Synthesizer synthesizer)
    {
        Reset(synthesizer);

        // Sawtooth half the time, otherwise the sine left by Reset.
        if (RandomBool)
        {
            synthesizer.WaveForm.SetAs(WaveForm.Type.Sawtooth);
        }

        float start = RandomMidiNoteNumber(0.4f, 0.7f);
        float end = start + RandomMidiNoteNumber(0.0f, 0.3f);
        synthesizer.Frequency.Variation = AnimationCurve.Linear(0f, start, 1f, end);

        if (RandomBool)
        {
            // Speed 0.6..0.9 maps to about 7.1..21.7 Hz of tremolo; depth 0.5..0.8 sets how far
            // the gain dips.
            synthesizer.Tremolo.Speed = Random.Range(0.6f, 0.9f);
            synthesizer.Tremolo.Depth = Random.Range(0.5f, 0.8f);
        }

        // Attack and punch stay 0 from Reset, so the level jumps straight to 1.
        synthesizer.Envelope.SustainTime = Random.Range(0.1f, 0.6f);
        synthesizer.Envelope.DecayTime = Random.Range(0.1f, 0.7f);
    }
    
    
    /// <summary>
    /// Same recipe as Powerup, with shorter sustain and decay ranges.
    /// </summary>
    public static void PowerupFaster(Synthesizer synthesizer)
    {
        Reset(synthesizer);

        if (RandomBool)
        {
            synthesizer.WaveForm.SetAs(WaveForm.Type.Sawtooth);
        }

        float start = RandomMidiNoteNumber(0.4f, 0.7f);
        float end = start + RandomMidiNoteNumber(0.0f, 0.3f);
        synthesizer.Frequency.Variation = AnimationCurve.Linear(0f, start, 1f, end);

        if (RandomBool)
        {
            synthesizer.Tremolo.Speed = Random.Range(0.6f, 0.9f);
            synthesizer.Tremolo.Depth = Random.Range(0.5f, 0.8f);
        }

        synthesizer.Envelope.SustainTime = Random.Range(0.1f, 0.3f);
        synthesizer.Envelope.DecayTime = Random.Range(0.1f, 0.4f);
    }

    public static void Blip(Synthesizer synthesizer)
    {
        Reset(synthesizer);

        if (RandomBool)
        {
            synthesizer.WaveForm.SetAs(WaveForm.Type.Sawtooth);
        }
        else
        {
            synthesizer.WaveForm.SetAs(WaveForm.Type.Square);
        }

        // Steady note 63.5..101.6, with a sustain and decay of at most 0.1 s each.
        float note = RandomMidiNoteNumber(0.5f, 0.8f);
        synthesizer.Frequency.Variation = AnimationCurve.Linear(0f, note, 1f, note);

        synthesizer.Envelope.SustainTime = Random.Range(0.01f, 0.1f);
        synthesizer.Envelope.DecayTime = Random.Range(0.0f, 0.1f);
    }

    public static void Jump(Synthesizer synthesizer)
    {
        Reset(synthesizer);

        synthesizer.WaveForm.SetAs(WaveForm.Type.Square);
        float start = RandomMidiNoteNumber(0.4f, 0.7f);
        // Pitch rises by 12.7..38.1 notes over the clip.
        float end = start + RandomMidiNoteNumber(0.1f, 0.3f);
        synthesizer.Frequency.Variation = AnimationCurve.Linear(0f, start, 1f, end);

        synthesizer.Envelope.SustainTime = Random.Range(0.1f, 0.3f);
        synthesizer.Envelope.DecayTime = Random.Range(0.0f, 0.3f);
    }

    public static void Laser(Synthesizer synthesizer)
    {
        Reset(synthesizer);

        // Random.Range with ints excludes the upper bound, so cases 0..2 are all reachable and
        // equally likely.
        switch (Random.Range(0, 3))
        {
            case 0:
                synthesizer.WaveForm.SetAs(WaveForm.Type.Sine);
                break;

            case 1:
                synthesizer.WaveForm.SetAs(WaveForm.Type.Square);
                break;

            case 2:
                synthesizer.WaveForm.SetAs(WaveForm.Type.Sawtooth);
                break;
        }

        float start = RandomMidiNoteNumber(0.4f, 0.9f);
        // Falling sweep: start 50.8..114.3, dropping by up to 38.1 notes.
        float end = start - RandomMidiNoteNumber(0.0f, 0.3f);
        synthesizer.Frequency.Variation = AnimationCurve.Linear(0f, start, 1f, end);

        synthesizer.Envelope.SustainTime = Random.Range(0.1f, 0.3f);
        synthesizer.Envelope.DecayTime = Random.Range(0.0f, 0.4f);
    }
    
    

    public static void LaserLessPich(Synthesizer synthesizer)
    {
        Reset(synthesizer);

        switch (Random.Range(0, 3))
        {
            case 0:
                synthesizer.WaveForm.SetAs(WaveForm.Type.Sine);
                break;

            case 1:
                synthesizer.WaveForm.SetAs(WaveForm.Type.Square);
                break;

            case 2:
                synthesizer.WaveForm.SetAs(WaveForm.Type.Sawtooth);
                break;
        }

        float start = RandomMidiNoteNumber(0.4f, 0.7f);
        float end = start - RandomMidiNoteNumber(0.2f, 0.3f);
        // The drop of 25.4..38.1 notes is placed between normalized times 0 and 0.5.
        synthesizer.Frequency.Variation = AnimationCurve.Linear(0f, start, 0.5f, end);

        synthesizer.Envelope.SustainTime = Random.Range(0.1f, 0.3f);
        synthesizer.Envelope.DecayTime = Random.Range(0.0f, 0.4f);
    }

    public static void Hit(Synthesizer synthesizer)
    {
        Reset(synthesizer);

        // The waveform index is kept so the start note range can depend on it.
        int waveform = Random.Range(0, 3);
        switch (waveform)
        {
            case 0:
                synthesizer.WaveForm.SetAs(WaveForm.Type.Noise);
                break;

            case 1:
                synthesizer.WaveForm.SetAs(WaveForm.Type.Square);
                break;

            case 2:
                synthesizer.WaveForm.SetAs(WaveForm.Type.Sawtooth);
                break;
        }

        // Noise uses the higher start range 63.5..101.6 and tonal waves use 38.1..63.5; both fall
        // by up to 25.4.
        float start = RandomMidiNoteNumber(0.3f, 0.5f);
        if (waveform == 0)
        {
            start = RandomMidiNoteNumber(0.5f, 0.8f);
        }

        float end = start - RandomMidiNoteNumber(0.0f, 0.2f);
        synthesizer.Frequency.Variation = AnimationCurve.Linear(0f, start, 1f, end);

        synthesizer.Envelope.SustainTime = Random.Range(0.0f, 0.1f);
        synthesizer.Envelope.DecayTime = Random.Range(0.1f, 0.2f);
    }

    public static void HitLonger(Synthesizer synthesizer)
    {
        Reset(synthesizer);

        int waveform = Random.Range(0, 3);
        switch (waveform)
        {
            case 0:
                synthesizer.WaveForm.SetAs(WaveForm.Type.Noise);
                break;

            case 1:
                synthesizer.WaveForm.SetAs(WaveForm.Type.Square);
                break;

            case 2:
                synthesizer.WaveForm.SetAs(WaveForm.Type.Sawtooth);
                break;
        }

        float start = RandomMidiNoteNumber(0.3f, 0.5f);
        if (waveform == 0)
        {
            start = RandomMidiNoteNumber(0.5f, 0.8f);
        }

        float end = start - RandomMidiNoteNumber(0.0f, 0.2f);
        synthesizer.Frequency.Variation = AnimationCurve.Linear(0f, start, 1f, end);

        // Same as Hit, with sustain and decay each 0.2..0.3 s.
        synthesizer.Envelope.SustainTime = Random.Range(0.2f, 0.3f);
        synthesizer.Envelope.DecayTime = Random.Range(0.2f, 0.3f);
    }
    

    /// <summary>
    /// Neutral state: sine, flat A440 note, no tremolo and a zero envelope. Each envelope time
    /// setter raises the change event, so a clip rebuild can follow each of those lines.
    /// </summary>
    private static void Reset(Synthesizer synthesizer)
    {
        synthesizer.WaveForm.SetAs(WaveForm.Type.Sine);
        synthesizer.Frequency.Variation = AnimationCurve.Linear(0f, Frequency.A440NoteNumber, 1f, Frequency.A440NoteNumber);
        synthesizer.Tremolo.Speed = 0f;
        synthesizer.Tremolo.Depth = 0f;
        synthesizer.Envelope.AttackTime = 0f;
        synthesizer.Envelope.SustainTime = 0f;
        synthesizer.Envelope.DecayTime = 0f;
        synthesizer.Envelope.Punch = 0f;
    }

    private static float RandomMidiNoteNumber(float minNormalized, float maxNormalized)
    {
        float value = Random.Range(minNormalized, maxNormalized);
        // Sign and magnitude are handled separately so negative fractions give downward offsets:
        // 0.5 gives 63.5, and -0.2 gives -25.4.
        return Mathf.Sign(value) * Mathf.Lerp(Frequency.MinMidiNoteNumber, Frequency.MaxMidiNoteNumber, Mathf.Abs(value));
    }

    private static bool RandomBool
    {
        // Chooses each way about half the time.
        get { return Random.value > 0.5f; }
    }
}
