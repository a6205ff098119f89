/*
 * One cycle of an oscillator, sampled by phase. Tonal types are looping AnimationCurves over 0..1
 * with values in -1..1. Noise has no curve and instead holds one random value per cycle. Create
 * builds a new instance, while SetAs rebuilds the curve in place, so a synthesizer that owns the
 * instance keeps the same object.
 */
using System;
using UnityEngine;

[Serializable]
public class WaveForm
{
    public enum Type
    {
        Sine,
        Sawtooth,
        Triangle,
        Square,
        Noise,
    }

    [SerializeField] private Type type = Type.Noise;
    [SerializeField] private AnimationCurve curve;

    private float lastNoiseSample;
    /// <summary>
    /// Phase seen by the previous noise call, used to detect a wrap.
    /// </summary>
    private float phaseControl;

    private WaveForm()
    {
    }

    public static WaveForm Create(Type waveFormType)
    {
        WaveForm waveForm = new WaveForm();
        switch (waveFormType)
        {
            case Type.Sine:
                waveForm.curve = CreateSineCurve();
                break;

            case Type.Sawtooth:
                waveForm.curve = CreateSawtoothCurve();
                break;

            case Type.Triangle:
                waveForm.curve = CreateTriangleCurve();
                break;

            case Type.Square:
                waveForm.curve = CreateSquareCurve();
                break;

            case Type.Noise:
                waveForm.curve = null;
                break;
        }

        waveForm.type = waveFormType;
        return waveForm;
    }

    public float Sample(float phase)
    {
        if (type != Type.Noise)
        {
            return curve.Evaluate(phase);
        }
        // A drop in phase means a new cycle has begun, so a fresh random value is drawn; holding
        // it for the whole cycle makes the noise's grain follow the pitch.
        if (phaseControl > phase)
        {
            lastNoiseSample = 2.0f*Randomf.Value - 1.0f;
        }
        phaseControl = phase;
        return lastNoiseSample;
    }

    public void SetAs(Type waveFormType)
    {
        switch (waveFormType)
        {
            case Type.Sine:
                curve = CreateSineCurve();
                break;

            case Type.Sawtooth:
                curve = CreateSawtoothCurve();
                break;

            case Type.Triangle:
                curve = CreateTriangleCurve();
                break;

            case Type.Square:
                curve = CreateSquareCurve();
                break;

            case Type.Noise:
                curve = null;
                break;
        }

        type = waveFormType;
    }

    public static AnimationCurve CreateSineCurve()
    {
        AnimationCurve curve = new AnimationCurve();
        // Keys made with only time and value have flat tangents, giving a smooth curve with its
        // troughs at 0 and 1 and its peak at 0.5.
        curve.AddKey(new Keyframe(0f, -1f));
        curve.AddKey(new Keyframe(0.5f, 1f));
        curve.AddKey(new Keyframe(1f, -1f));
        curve.preWrapMode = WrapMode.Loop;
        curve.postWrapMode = WrapMode.Loop;
        return curve;
    }

    public static AnimationCurve CreateSawtoothCurve()
    {
        AnimationCurve curve = new AnimationCurve();
        // Slope 2 on the inner tangents matches the chord from -1 to 1, so the rise is straight,
        // and the curve jumps back at each wrap.
        curve.AddKey(new Keyframe(0f, -1f, float.NegativeInfinity, 2f));
        curve.AddKey(new Keyframe(1f, 1f, 2f, float.PositiveInfinity));
        curve.preWrapMode = WrapMode.Loop;
        curve.postWrapMode = WrapMode.Loop;
        return curve;
    }

    public static AnimationCurve CreateTriangleCurve()
    {
        AnimationCurve curve = new AnimationCurve();
        // Slopes of plus and minus 4 cover the 2-unit swing in each half cycle, so both halves are
        // straight lines.
        curve.AddKey(new Keyframe(0f, -1f, -4f, 4f));
        curve.AddKey(new Keyframe(0.5f, 1f, 4f, -4f));
        curve.AddKey(new Keyframe(1f, -1f, -4f, 4f));
        curve.preWrapMode = WrapMode.Loop;
        curve.postWrapMode = WrapMode.Loop;
        return curve;
    }

    public static AnimationCurve CreateSquareCurve()
    {
        AnimationCurve curve = new AnimationCurve();
        // Infinite tangents make stepped segments: -1 over the first half cycle and 1 over the
        // second.
        curve.AddKey(new Keyframe(0f, -1f, float.NegativeInfinity, 0f));
        curve.AddKey(new Keyframe(0.5f, 1f, float.PositiveInfinity, 0f));
        curve.AddKey(new Keyframe(1f, 1f, 0f, float.NegativeInfinity));
        curve.preWrapMode = WrapMode.Loop;
        curve.postWrapMode = WrapMode.Loop;
        return curve;
    }
}
