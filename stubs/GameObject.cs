// Stand-in for the Unity engine's GameObject: components, activation with its messages, lookups by
// name and tag among active objects, and SendMessage.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();

		/// <summary>
		/// This stub accepts any string as a tag, unlike Unity, which throws when the tag is not
		/// defined in the project's tag list.
		/// </summary>
		public string tag = "Untagged";

		public GameObject(string name) : this(name, true)
		{
		}

		internal GameObject(string name, bool active)
		{
			this.name = name;
			activeSelf = active;
			transform = (Transform)Attach(typeof(Transform));
			Host.objects.Add(this);
		}

		public Transform transform { get; private set; }

		public bool activeSelf { get; private set; }

		internal bool activeInHierarchy
		{
			get { return !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public Renderer renderer
		{
			get { return GetComponent<Renderer>(); }
		}

		public static GameObject Find(string name)
		{
			// This stub compares the whole name; Unity treats a name that contains '/' as a path
			// through the hierarchy.
			return Host.objects.Find(g => g.activeInHierarchy && g.name == name);
		}

		public static GameObject FindWithTag(string tag)
		{
			return Host.objects.Find(g => g.activeInHierarchy && g.tag == tag);
		}

		public void SetActive(bool value)
		{
			if (activeSelf == value || destroyed)
			{
				return;
			}
			bool parentActive = transform.parent == null || transform.parent.gameObject.activeInHierarchy;
			if (!value && parentActive)
			{
				Activate(false);
			}
			activeSelf = value;
			if (value && parentActive)
			{
				Activate(true);
			}
		}

		/// <summary>
		/// Sends the activation messages through this object and its active children: Awake the first
		/// time and OnEnable, or OnDisable with the coroutines stopped.
		/// </summary>
		internal void Activate(bool on)
		{
			if (!activeSelf)
			{
				return;
			}
			foreach (Component component in components.ToArray())
			{
				MonoBehaviour behaviour = component as MonoBehaviour;
				if (behaviour == null)
				{
					continue;
				}
				if (on)
				{
					behaviour.Wake();
				}
				else
				{
					Host.routines.ForEach(routine => routine.done |= routine.owner == behaviour);
					if (behaviour.enabled)
					{
						behaviour.Call("OnDisable");
					}
				}
			}
			foreach (Transform child in transform.children.ToArray())
			{
				child.gameObject.Activate(on);
			}
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		Component AddComponent(Type type)
		{
			foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				if (GetComponent(required.type) == null)
				{
					AddComponent(required.type);
				}
			}
			Component component = Attach(type);
			if (activeInHierarchy && component is MonoBehaviour)
			{
				((MonoBehaviour)component).Wake();
			}
			return component;
		}

		internal Component Attach(Type type)
		{
			Component component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			components.Add(component);
			if (component is MonoBehaviour)
			{
				Host.behaviours.Add((MonoBehaviour)component);
			}
			if (component is Rigidbody)
			{
				Host.bodies.Add((Rigidbody)component);
			}
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)GetComponent(typeof(T));
		}

		internal Component GetComponent(Type type)
		{
			return components.Find(type.IsInstanceOfType);
		}

		public T[] GetComponentsInChildren<T>() where T : Component
		{
			List<T> found = new List<T>();
			if (activeInHierarchy)
			{
				found.AddRange(components.FindAll(c => c is T).ConvertAll(c => (T)c));
				foreach (Transform child in transform.children)
				{
					found.AddRange(child.gameObject.GetComponentsInChildren<T>());
				}
			}
			return found.ToArray();
		}

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool received = false;
			if (activeInHierarchy)
			{
				foreach (Component component in components.ToArray())
				{
					received |= component is MonoBehaviour && ((MonoBehaviour)component).Call(methodName, value);
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
			{
				Console.Error.WriteLine("SendMessage " + methodName + " has no receiver!");
			}
		}

		/// <summary>
		/// Destroys the object with its children, after OnDisable where it was active.
		/// </summary>
		internal void Kill()
		{
			if (activeInHierarchy)
			{
				Activate(false);
			}
			transform.Attach(null);
			MarkDestroyed();
		}

		void MarkDestroyed()
		{
			destroyed = true;
			Host.objects.Remove(this);
			components.ForEach(c => c.destroyed = true);
			foreach (Transform child in transform.children)
			{
				child.gameObject.MarkDestroyed();
			}
		}
	}
}
