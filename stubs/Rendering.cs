// Stand-in for the Unity engine's rendering, GUI and animation, which draw and play nothing here:
// they hold what the scripts set, and GUILayout.Button answers the host's Click.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		public Color color = new Color(1f, 1f, 1f, 1f);

		internal Material()
		{
		}

		public Material(Material source)
		{
			name = source.name;
			color = source.color;
		}
	}

	public class Renderer : Component
	{
		public Material[] materials = { new Material() };

		public Material material
		{
			get { return materials[0]; }
			set { materials[0] = value; }
		}
	}

	public static class Screen
	{
		public static int width
		{
			get { return 1920; }
		}

		public static int height
		{
			get { return 1080; }
		}
	}

	public class Camera : Behaviour
	{
		const float FieldOfView = 60f;

		/// <summary>
		/// The first active camera tagged MainCamera.
		/// </summary>
		public static Camera main
		{
			get
			{
				GameObject found = Host.objects.Find(g => g.activeInHierarchy && g.tag == "MainCamera" && g.GetComponent<Camera>() != null);
				return found == null ? null : found.GetComponent<Camera>();
			}
		}

		/// <summary>
		/// The point at that screen position, z units in front of the camera, through a perspective
		/// projection.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float halfHeight = position.z * MathF.Tan(FieldOfView * MathF.PI / 360f);
			float halfWidth = halfHeight * Screen.width / Screen.height;
			Vector3 local = new Vector3((2f * position.x / Screen.width - 1f) * halfWidth, (2f * position.y / Screen.height - 1f) * halfHeight, position.z);
			return transform.position + transform.rotation * local;
		}
	}

	public class GUIText : Behaviour
	{
		public string text;
	}

	public class ParticleAnimator : Component
	{
		public Color[] colorAnimation;
	}

	public class AnimationClip : Object
	{
	}

	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();

		public void AddClip(AnimationClip clip, string newName)
		{
			clips[newName] = clip;
		}

		public void Stop()
		{
		}
	}

	public static class GUI
	{
		public static void Box(Rect position, string text)
		{
		}
	}

	public static class GUILayout
	{
		public static void BeginArea(Rect screenRect)
		{
		}

		public static void EndArea()
		{
		}

		public static void Label(string text)
		{
		}

		public static void Space(float pixels)
		{
		}

		public static bool Button(string text)
		{
			return text == Host.clicked;
		}
	}

	public static class Handheld
	{
		public static void Vibrate()
		{
		}
	}
}
