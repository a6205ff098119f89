// Stand-in for the Unity engine's audio, with no speakers: Play pulls the whole clip through its
// callbacks in blocks, as the mixer would, and drops the samples.
using System;

namespace UnityEngine
{
	public static class AudioSettings
	{
		public static int outputSampleRate { get; set; } = 44100;
	}

	public sealed class AudioClip : Object
	{
		public delegate void PCMReaderCallback(float[] data);

		public delegate void PCMSetPositionCallback(int position);

		int samples, frequency;
		PCMReaderCallback reader;
		PCMSetPositionCallback setPosition;

		public float length
		{
			get { return (float)samples / frequency; }
		}

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool _3D, bool stream, PCMReaderCallback pcmreadercallback, PCMSetPositionCallback pcmsetpositioncallback)
		{
			return new AudioClip { name = name, samples = lengthSamples * channels, frequency = frequency, reader = pcmreadercallback, setPosition = pcmsetpositioncallback };
		}

		internal void Pull()
		{
			if (setPosition != null)
			{
				setPosition(0);
			}
			for (int left = samples; reader != null && left > 0; left -= 4096)
			{
				reader(new float[Math.Min(left, 4096)]);
			}
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f, pitch = 1f;
		public bool playOnAwake = true;
		double playEnd;

		/// <summary>
		/// True from Play until the clip's length has passed in game time.
		/// </summary>
		public bool isPlaying
		{
			get { return clip != null && Host.now < playEnd; }
		}

		public void Play()
		{
			if (clip != null)
			{
				playEnd = Host.now + clip.length;
				clip.Pull();
			}
		}
	}
}
