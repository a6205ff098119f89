/*
 * Amplitude envelope evaluated in seconds. The level rises past 1 to 1 plus Punch, settles back to
 * 1 by the end of the attack, holds at 1 through sustain, then falls linearly to 0 over the decay.
 * The time setters clamp to zero or more and raise TimeChangeEvent, which the synthesizer uses to
 * rebuild its clip. Punch is clamped to 0..1 and raises nothing.
 */
using System;
using UnityEngine;

[Serializable]
public class Envelope
{
    [SerializeField] private float attackTime;
    [SerializeField] private float sustainTime;
    [SerializeField] private float decayTime;
    [SerializeField] private float punch;

    public float LevelAt(float time)
    {
        // Time of the overshoot peak. For example, attack 0.2 and punch 0.7 give 0.2 * 1.7 / 2.4 ≈
        // 0.142 s. Punch 0 puts the peak at the attack end, so the rise goes straight to 1.
        float punchPeakTime = AttackTime * (Punch + 1f) / (2f * Punch + 1f);
        if (time <= punchPeakTime)
        {
            return Mathf.Lerp(0f, 1f + Punch, Mathf.InverseLerp(0f, punchPeakTime, time));
        }

        if (time <= AttackTime)
        {
            return Mathf.Lerp(1f + Punch, 1f, Mathf.InverseLerp(punchPeakTime, AttackTime, time));
        }

        // Shift time so that zero marks the start of the decay.
        time -= AttackTime + SustainTime;

        if (time <= 0f)
        {
            return 1f;
        }

        if (time <= DecayTime)
        {
            return Mathf.InverseLerp(DecayTime, 0f, time);
        }

        if (DecayTime == 0f)
        {
            return Punch; // go without fade out
        }

        return 0f;
    }

    public float AttackTime
    {
        get { return attackTime; }
        set
        {
            attackTime = Mathf.Max(value, 0f);
            RaiseTimeChangeEvent();
        }
    }

    public float SustainTime
    {
        get { return sustainTime; }
        set
        {
            sustainTime = Mathf.Max(value, 0f);
            RaiseTimeChangeEvent();
        }
    }

    public float DecayTime
    {
        get { return decayTime; }
        set
        {
            decayTime = Mathf.Max(value, 0f);
            RaiseTimeChangeEvent();
        }
    }

    public float Punch
    {
        get { return punch; }
        set { punch = Mathf.Clamp01(value); }
    }

    public float TotalTime
    {
        get { return AttackTime + SustainTime + DecayTime; }
    }

    public Action TimeChangeEvent { get; set; }

    public Envelope(float attackTime = 0.2f, float sustainTime = 0.4f, float decayTime = 0.4f, float punch = 0.7f)
    {
        AttackTime = attackTime;
        SustainTime = sustainTime;
        DecayTime = decayTime;
        Punch = punch;
    }

    private void RaiseTimeChangeEvent()
    {
        if (TimeChangeEvent != null)
        {
            TimeChangeEvent();
        }
    }
}
