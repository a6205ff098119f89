// Stand-in for the Unity engine's Component, Behaviour and MonoBehaviour: the shortcuts to
// sibling components, messages found by name, and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public string tag
		{
			get { return gameObject.tag; }
			set { gameObject.tag = value; }
		}

		public AudioSource audio
		{
			get { return GetComponent<AudioSource>(); }
		}

		public Renderer renderer
		{
			get { return GetComponent<Renderer>(); }
		}

		public Rigidbody rigidbody
		{
			get { return GetComponent<Rigidbody>(); }
		}

		public Animation animation
		{
			get { return GetComponent<Animation>(); }
		}

		public GUIText guiText
		{
			get { return GetComponent<GUIText>(); }
		}

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}

		public T[] GetComponentsInChildren<T>() where T : Component
		{
			return gameObject.GetComponentsInChildren<T>();
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			gameObject.SendMessage(methodName, value, options);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour
	{
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		internal bool awoken, started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine coroutine = new Coroutine(this, routine);
			Host.routines.Add(coroutine);
			coroutine.Resume();
			return coroutine;
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}

		/// <summary>
		/// On activation: Awake the first time, then OnEnable where enabled.
		/// </summary>
		internal void Wake()
		{
			if (!awoken)
			{
				awoken = true;
				Call("Awake");
			}
			if (enabled && gameObject.activeInHierarchy)
			{
				Call("OnEnable");
			}
		}

		/// <summary>
		/// Calls the method of that name, private ones and those of base types included, with the
		/// value where it takes one. False where there is no such method.
		/// </summary>
		internal bool Call(string methodName, object value = null)
		{
			MethodInfo method;
			if (!methods.TryGetValue((GetType(), methodName), out method))
			{
				for (Type type = GetType(); method == null && type != typeof(MonoBehaviour); type = type.BaseType)
				{
					method = Array.Find(type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly), m => m.Name == methodName);
				}
				methods[(GetType(), methodName)] = method;
			}
			if (method == null)
			{
				return false;
			}
			try
			{
				method.Invoke(this, method.GetParameters().Length == 0 ? null : new object[] { value });
			}
			catch (TargetInvocationException e)
			{
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
			return true;
		}
	}

	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public sealed class WaitForFixedUpdate : YieldInstruction
	{
	}

	/// <summary>
	/// A running coroutine and what it waits for: a frame, game time, a physics step or another
	/// coroutine.
	/// </summary>
	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		readonly IEnumerator routine;
		internal object wait;
		internal double due;
		internal bool done;
		internal int pass;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			this.routine = routine;
		}

		internal void Resume()
		{
			pass = Host.pass;
			bool more = routine.MoveNext();
			if (done)
			{
				return;
			}
			if (!more)
			{
				done = true;
				Host.routines.FindAll(c => c.wait == this && !c.done).ForEach(c => c.Resume());
				return;
			}
			wait = routine.Current;
			if (wait is WaitForSeconds)
			{
				due = Host.now + ((WaitForSeconds)wait).seconds;
			}
			if (wait is Coroutine && ((Coroutine)wait).done)
			{
				wait = null;
			}
		}
	}
}
