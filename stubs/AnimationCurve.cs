// Stand-in for the Unity engine's AnimationCurve: keys sorted by time, cubic Hermite segments, an
// infinite tangent holding the segment at its first key, Loop or clamped wrap modes.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Unity's WrapMode also has Once, Clamp and PingPong; in this stub's Evaluate only Loop wraps,
	/// and every other mode clamps.
	/// </summary>
	public enum WrapMode
	{
		Default = 0,
		Loop = 2,
		ClampForever = 8,
	}

	public struct Keyframe
	{
		public float time, value, inTangent, outTangent;

		public Keyframe(float time, float value) : this(time, value, 0f, 0f)
		{
		}

		public Keyframe(float time, float value, float inTangent, float outTangent)
		{
			this.time = time;
			this.value = value;
			this.inTangent = inTangent;
			this.outTangent = outTangent;
		}
	}

	public class AnimationCurve
	{
		readonly List<Keyframe> keys = new List<Keyframe>();

		public WrapMode preWrapMode, postWrapMode;

		public AnimationCurve(params Keyframe[] keys)
		{
			foreach (Keyframe key in keys)
			{
				AddKey(key);
			}
		}

		public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
		{
			float slope = (valueEnd - valueStart) / (timeEnd - timeStart);
			return new AnimationCurve(new Keyframe(timeStart, valueStart, slope, slope), new Keyframe(timeEnd, valueEnd, slope, slope));
		}

		public int length
		{
			get { return keys.Count; }
		}

		public Keyframe this[int index]
		{
			get { return keys[index]; }
		}

		/// <summary>
		/// Returns the new key's index, or -1 where a key already stands at that time.
		/// </summary>
		public int AddKey(Keyframe key)
		{
			if (keys.Exists(k => k.time == key.time))
			{
				return -1;
			}
			keys.Add(key);
			return Sort(key);
		}

		public int MoveKey(int index, Keyframe key)
		{
			// Unlike Unity, which keeps the old key's time when another key already stands at
			// key.time, this stub keeps duplicate times, and the index returned may be the other
			// key's.
			keys[index] = key;
			return Sort(key);
		}

		int Sort(Keyframe key)
		{
			keys.Sort((a, b) => a.time.CompareTo(b.time));
			return keys.FindIndex(k => k.time == key.time);
		}

		public float Evaluate(float time)
		{
			if (keys.Count < 2)
			{
				return keys.Count == 0 ? 0f : keys[0].value;
			}
			float start = keys[0].time, end = keys[keys.Count - 1].time;
			if ((time < start && preWrapMode == WrapMode.Loop) || (time > end && postWrapMode == WrapMode.Loop))
			{
				time = start + Mathf.Repeat(time - start, end - start);
			}
			if (time <= start)
			{
				return keys[0].value;
			}
			if (time >= end)
			{
				return keys[keys.Count - 1].value;
			}
			int i = 1;
			while (keys[i].time < time)
			{
				i++;
			}
			Keyframe a = keys[i - 1], b = keys[i];
			if (float.IsInfinity(a.outTangent) || float.IsInfinity(b.inTangent))
			{
				return a.value;
			}
			float span = b.time - a.time, s = (time - a.time) / span, s2 = s * s, s3 = s2 * s;
			return (2f * s3 - 3f * s2 + 1f) * a.value + (s3 - 2f * s2 + s) * span * a.outTangent
				+ (3f * s2 - 2f * s3) * b.value + (s3 - s2) * span * b.inTangent;
		}
	}
}
