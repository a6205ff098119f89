/*
 * Pitch over a clip: the curve maps normalized time 0..1 to a MIDI note number, which HertzAt
 * clamps to 0..127 and converts to hertz in twelve-tone equal temperament, with note 69 at 440 Hz.
 */
using System;
using UnityEngine;

[Serializable]
public class Frequency
{
    public const int NotesPerOctave = 12;
    public const float A440NoteNumber = 69f;
    public const float A440Frequency = 440f;
    public const float MinMidiNoteNumber = 0f;
    public const float MaxMidiNoteNumber = 127f;

    public static readonly float MinHertz = MidiNoteNumberToHertz(MinMidiNoteNumber);
    public static readonly float MaxHertz = MidiNoteNumberToHertz(MaxMidiNoteNumber);

    [SerializeField] private AnimationCurve variation = AnimationCurve.Linear(0f, A440NoteNumber, 1f, A440NoteNumber);

    public float HertzAt(float time)
    {
        return MidiNoteNumberToHertz(Mathf.Clamp(Variation.Evaluate(time), MinMidiNoteNumber, MaxMidiNoteNumber));
    }

    public AnimationCurve Variation
    {
        get { return variation; }
        set { variation = value; }
    }

    public static float HertzToMidiNoteNumber(float hertz)
    {
        // Inverse of the conversion below, without clamping: 880 Hz gives 81.
        return NotesPerOctave * Mathf.Log(hertz / A440Frequency, 2f) + A440NoteNumber;
    }

    public static float MidiNoteNumberToHertz(float midiNoteNumber)
    {
        // For example, note 81 gives 2^(12/12) * 440 = 880 Hz; inputs outside 0..127 are clamped
        // first.
        midiNoteNumber = Mathf.Clamp(midiNoteNumber, MinMidiNoteNumber, MaxMidiNoteNumber);
        return Mathf.Pow(2f, (midiNoteNumber - A440NoteNumber) / NotesPerOctave) * A440Frequency;
    }
}
