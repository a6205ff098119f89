/*
 * Draws a centered 300 by 300 GUI box whose buttons each apply one randomized preset to the
 * assigned synthesizer and play it. The presets set envelope times, which raises the envelope's
 * change event and rebuilds the synthesizer's clip before Play is reached.
 */
using UnityEngine;

public class SfxRandomizer : MonoBehaviour
{
    public Synthesizer synth;

    void OnGUI()
    {
        // Nothing is drawn until a synthesizer is assigned.
        if (synth == null)
        {
            return;
        }

        Rect rect = new Rect();
        rect.width = 300;
        rect.height = 300;
        // Centering: on a 1920 by 1080 screen the box starts at (810, 390).
        rect.x = (Screen.width - rect.width) / 2;
        rect.y = (Screen.height - rect.height) / 2;

        GUI.Box(rect, string.Empty);

        GUILayout.BeginArea(rect);

        GUILayout.Label("Please, click to procedurally randomize a preset SFX!");

        GUILayout.Space(20);

        // GUILayout.Button returns true on the frame the button is clicked.
        if (GUILayout.Button("Explosion"))
        {
            SynthesizerPresets.Explosion(synth);
            synth.audio.Play();
        }

        if (GUILayout.Button("Coin"))
        {
            SynthesizerPresets.Coin(synth);
            synth.audio.Play();
        }

        if (GUILayout.Button("Powerup"))
        {
            SynthesizerPresets.Powerup(synth);
            synth.audio.Play();
        }

        if (GUILayout.Button("Blip"))
        {
            SynthesizerPresets.Blip(synth);
            synth.audio.Play();
        }

        if (GUILayout.Button("Jump"))
        {
            SynthesizerPresets.Jump(synth);
            synth.audio.Play();
        }

        if (GUILayout.Button("Laser"))
        {
            SynthesizerPresets.Laser(synth);
            synth.audio.Play();
        }

        if (GUILayout.Button("Hit"))
        {
            SynthesizerPresets.Hit(synth);
            synth.audio.Play();
        }

        GUILayout.Space(20);

        GUILayout.Label("You can also tweak the params via code or inspector!");

        GUILayout.EndArea();
    }
}
