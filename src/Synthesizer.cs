/*
 * Procedural tone generator whose clip is created with callbacks, so each sample is computed on
 * request from the waveform, frequency curve, tremolo and envelope. Time and phase hold the play
 * position; OnAudioSetPosition sets them for a seek, and OnAudioRead advances them one sample at a
 * time. RenderAudio replaces the clip and reruns on every envelope time change.
 */
using UnityEngine;

[RequireComponent(typeof (AudioSource))]
public class Synthesizer : AbstractSynthesizer
{
    private float time;

    [SerializeField] private bool _3D;
    [SerializeField] private bool streamed = true;
    [SerializeField] private WaveForm waveForm = WaveForm.Create(WaveForm.Type.Sine);
    [SerializeField] private Frequency frequency = new Frequency();
    [SerializeField] private Tremolo tremolo = new Tremolo(0.5f, 0f);
    [SerializeField] private Envelope envelope = new Envelope(0.2f, 0.4f, 0.4f, 0.7f);

    public WaveForm WaveForm
    {
        get { return waveForm; }
    }

    public Frequency Frequency
    {
        get { return frequency; }
    }

    public Tremolo Tremolo
    {
        get { return tremolo; }
    }

    public Envelope Envelope
    {
        get { return envelope; }
    }

    public void RenderAudio()
    {
        if (audio.clip != null)
        {
            Destroy(audio.clip);
        }
        Reset();
        // For example, 1 s at 48000 Hz gives 48000 samples; a zero-length envelope still gets one
        // sample.
        var samples = Mathf.RoundToInt(Envelope.TotalTime * AudioSettings.outputSampleRate);
        audio.clip = AudioClip.Create(name + " (8Synth)", samples < 1 ? 1 : samples, 1, AudioSettings.outputSampleRate, _3D, streamed, OnAudioRead, OnAudioSetPosition);
    }

	public void WriteToBuffer(float[] data) {
		OnAudioRead (data);
	}

    public void Reset()
    {
        OnAudioSetPosition(0);
    }

    #region UNITY

    private void Awake()
    {
        Initialize();
		RenderAudio();

        envelope.TimeChangeEvent += RenderAudio;

        if (audio.playOnAwake)
        {
            audio.Play();
        }
    }

    private void OnAudioRead(float[] data)
    {
        for (var i = 0; i < data.Length; i++)
        {
            time += InverseSampleRate;
            // Pitch comes from the frequency curve at the clip's normalized position. Each sample
            // adds hertz over sample rate, for example 440 / 44100 ≈ 0.01 cycle, wrapped to 0..1.
            phase += Frequency.HertzAt(Mathf.InverseLerp(0f, Envelope.TotalTime, time)) * InverseSampleRate;
            phase = Mathf.Repeat(phase, 1f);

            Tremolo.Move(InverseSampleRate);

            float sample = WaveForm.Sample(phase);
            sample *= Tremolo.Level();
            sample *= Envelope.LevelAt(time);
						
            if (data.Length > i)
            {
                data[i] = sample;
            }
        }
    }

    private void OnAudioSetPosition(int position)
    {
        time = position * InverseSampleRate;
        // For a seek, phase is time multiplied by the pitch at that point; the tremolo is rewound
        // and moved forward by the same time.
        phase = time * Frequency.HertzAt(Mathf.InverseLerp(0f, Envelope.TotalTime, time));
        Tremolo.Reset();
        Tremolo.Move(time);
    }

    #endregion
}
