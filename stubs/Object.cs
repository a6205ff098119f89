// Stand-in for the Unity engine's Object: a destroyed object equals null; Instantiate copies a
// GameObject with its children and components; Destroy acts at the end of the frame or later.
using System;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed;
			bool bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool(Object obj)
		{
			return obj != null;
		}

		public override bool Equals(object other)
		{
			// Plain reference equality, unlike Unity, whose Equals also treats a destroyed object
			// as null.
			return base.Equals(other);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public static void Destroy(Object obj, float t = 0f)
		{
			if (obj != null)
			{
				Host.destroys.Add((obj, Host.now + t));
			}
		}

		public static void DestroyObject(Object obj, float t = 0f)
		{
			Destroy(obj, t);
		}

		public static Object Instantiate(Object original)
		{
			Transform source = original is GameObject ? ((GameObject)original).transform : ((Component)original).transform;
			return Instantiate(original, source.position, source.rotation);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			GameObject copy = Copy(source, false);
			copy.name = source.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			copy.SetActive(source.activeSelf);
			return original is GameObject ? copy : copy.GetComponent(original.GetType());
		}

		/// <summary>
		/// The root copy is made inactive, so that no component gets a message before all are in place.
		/// </summary>
		static GameObject Copy(GameObject source, bool active)
		{
			GameObject copy = new GameObject(source.name, active);
			copy.tag = source.tag;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			foreach (Component component in source.components)
			{
				if (component is Transform)
				{
					continue;
				}
				Component clone = copy.Attach(component.GetType());
				for (Type type = component.GetType(); type != typeof(MonoBehaviour) && type != typeof(Behaviour) && type != typeof(Component); type = type.BaseType)
				{
					foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						// Fields of the script's own classes are all copied, private ones too,
						// with references left as they are, unlike Unity, which copies serialized
						// fields only and redirects references inside the copied hierarchy to the
						// clones.
						field.SetValue(clone, field.GetValue(component));
					}
				}
				if (clone is Behaviour)
				{
					((Behaviour)clone).enabled = ((Behaviour)component).enabled;
				}
				if (clone is Renderer)
				{
					Renderer renderer = (Renderer)clone;
					renderer.materials = Array.ConvertAll(renderer.materials, material => new Material(material));
				}
			}
			foreach (Transform child in source.transform.children)
			{
				Copy(child.gameObject, child.gameObject.activeSelf).transform.Attach(copy.transform);
			}
			return copy;
		}
	}
}
