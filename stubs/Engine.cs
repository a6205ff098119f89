// Stand-in for the Unity engine's time, preferences (kept in memory), log, message options and
// script attributes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		internal const float fixedDeltaTime = 0.02f;
		/// <summary>
		/// Nothing in this stub reads timeScale, so frames and physics steps run unscaled; in
		/// Unity, deltaTime is scaled by timeScale and 0 stops FixedUpdate.
		/// </summary>
		public static float timeScale = 1f;

		/// <summary>
		/// The frame's length, and the physics step's inside FixedUpdate.
		/// </summary>
		public static float deltaTime { get; internal set; }
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

		public static float GetFloat(string key, float defaultValue = 0f)
		{
			object value;
			return prefs.TryGetValue(key, out value) && value is float ? (float)value : defaultValue;
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			object value;
			return prefs.TryGetValue(key, out value) && value is int ? (int)value : defaultValue;
		}

		public static void SetFloat(string key, float value)
		{
			prefs[key] = value;
		}

		public static void SetInt(string key, int value)
		{
			prefs[key] = value;
		}

		public static void DeleteAll()
		{
			prefs.Clear();
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	public enum SendMessageOptions
	{
		RequireReceiver = 0,
		DontRequireReceiver = 1,
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		internal readonly Type type;

		public RequireComponent(Type requiredComponent)
		{
			type = requiredComponent;
		}
	}
}
