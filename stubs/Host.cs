// Stand-in only, not an engine type: the host loop that the engine would run. Step plays one frame;
// Click presses a GUI button; Clear empties the scene.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Host
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Rigidbody> bodies = new List<Rigidbody>();
		internal static readonly List<Coroutine> routines = new List<Coroutine>();
		internal static readonly List<(Object obj, double due)> destroys = new List<(Object, double)>();
		internal static double now, fixedNow;
		internal static int pass;
		internal static string clicked;
		static string click;

		/// <summary>
		/// One frame of the given length: Start for new behaviours, the physics steps that are due
		/// (FixedUpdate, bodies moved, WaitForFixedUpdate), Update, the frame's coroutines, OnGUI,
		/// then the Destroys that are due.
		/// </summary>
		public static void Step(float seconds)
		{
			now += seconds;
			Send("Start");
			while (fixedNow + Time.fixedDeltaTime <= now + 1e-6)
			{
				fixedNow += Time.fixedDeltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				Send("FixedUpdate");
				bodies.ForEach(body => body.Move(Time.fixedDeltaTime));
				Resume(true);
			}
			Time.deltaTime = seconds;
			Send("Update");
			Resume(false);
			clicked = click;
			click = null;
			Send("OnGUI");
			clicked = null;
			foreach (var destroy in destroys.FindAll(d => d.due <= now + 1e-6))
			{
				destroys.Remove(destroy);
				if (destroy.obj is GameObject)
				{
					((GameObject)destroy.obj).Kill();
				}
				else
				{
					destroy.obj.destroyed = true;
				}
			}
			behaviours.RemoveAll(b => b.destroyed);
			bodies.RemoveAll(b => b.destroyed);
		}

		/// <summary>
		/// GUILayout.Button(label) is true in the next OnGUI pass.
		/// </summary>
		public static void Click(string label)
		{
			click = label;
		}

		public static void Clear()
		{
			objects.ForEach(o => o.destroyed = true);
			behaviours.ForEach(b => b.destroyed = true);
			objects.Clear();
			behaviours.Clear();
			bodies.Clear();
			routines.Clear();
			destroys.Clear();
			now = fixedNow = 0;
			click = null;
		}

		static void Send(string message)
		{
			foreach (MonoBehaviour behaviour in behaviours.ToArray())
			{
				if (!behaviour.destroyed && behaviour.awoken && behaviour.enabled && behaviour.gameObject.activeInHierarchy && behaviour.started == (message != "Start"))
				{
					behaviour.started = true;
					behaviour.Call(message);
				}
			}
		}

		static void Resume(bool physicsStep)
		{
			pass++;
			foreach (Coroutine routine in routines.ToArray())
			{
				bool due = routine.wait is WaitForFixedUpdate ? physicsStep
					: routine.wait is WaitForSeconds ? !physicsStep && routine.due <= now + 1e-6
					: !physicsStep && !(routine.wait is Coroutine);
				if (due && !routine.done && routine.pass != pass)
				{
					routine.Resume();
				}
			}
			routines.RemoveAll(r => r.done);
		}
	}
}
