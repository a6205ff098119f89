using System;
using UnityEngine;

/// <summary>
/// Gain modulation from a sine running at Hertz, dipping by up to Depth.
/// </summary>
[Serializable]
public class Tremolo
{
    private const float SpeedScale = 5f;
    private const float SpeedOffset = 0.9f;

    [SerializeField] private float hertz;
    [SerializeField] private float depth;

    private float phase;
    private WaveForm waveForm = WaveForm.Create(WaveForm.Type.Sine);

    public Tremolo(float speed = 0.5f, float depth = 0f)
    {
        Speed = speed;
        Depth = depth;
    }

    public void Reset()
    {
        phase = 0f;
    }

    public void Move(float dt)
    {
        // Phase stays in the 0 to 1 range expected by the waveform curves.
        phase = Mathf.Repeat(phase + dt * Hertz, 1f);
    }

    public float Level()
    {
        // The wave's -1 to 1 is mapped onto 0 to 1, so the gain follows the whole cycle. Depth 0
        // always gives 1; depth 0.5 swings the gain between 0.5 and 1.
        return Mathf.Lerp(1f - Depth, 1f, waveForm.Sample(phase) * 0.5f + 0.5f);
    }

    public float Hertz
    {
        get { return hertz; }
    }

    public float Depth
    {
        get { return depth; }
        set { depth = Mathf.Clamp01(value); }
    }

    public float Speed
    {
        get { return Mathf.Log(Hertz + SpeedOffset, 2f) / SpeedScale; }
        // Speed 0 to 1 maps exponentially to 0.1 to about 31.1 Hz; speed 0.5 gives about 4.76 Hz.
        set { hertz = Mathf.Pow(2f, Mathf.Clamp01(value) * SpeedScale) - SpeedOffset; }
    }
}
