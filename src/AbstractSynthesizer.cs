/*
 * Base synthesizer component that, on Awake, stores one over the output sample rate statically for
 * stepping time per sample.
 */
using UnityEngine;

public abstract class AbstractSynthesizer : MonoBehaviour
{
    protected float phase;

    public static float InverseSampleRate { get; private set; }

    public void Initialize()
    {
        InverseSampleRate = 1f / AudioSettings.outputSampleRate;
    }

    #region UNITY

    private void Awake()
    {
        Initialize();
    }

    #endregion
}
