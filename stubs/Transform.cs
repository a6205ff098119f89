// Stand-in for the Unity engine's Transform: a parent/child hierarchy in which children follow
// their parent (no scale).
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
			set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
		}

		public Quaternion rotation
		{
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
		}

		/// <summary>
		/// Setting it keeps the world position and rotation, and switches the object on or off where
		/// the new parent changes whether it is active in the hierarchy.
		/// </summary>
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 worldPosition = position;
				Quaternion worldRotation = rotation;
				bool wasActive = gameObject.activeInHierarchy;
				if (wasActive && value != null && !value.gameObject.activeInHierarchy)
				{
					gameObject.Activate(false);
				}
				Attach(value);
				position = worldPosition;
				rotation = worldRotation;
				if (!wasActive && gameObject.activeInHierarchy)
				{
					gameObject.Activate(true);
				}
			}
		}

		internal void Attach(Transform newParent)
		{
			if (parentTransform != null)
			{
				parentTransform.children.Remove(this);
			}
			parentTransform = newParent;
			if (newParent != null)
			{
				newParent.children.Add(this);
			}
		}

		public Transform Find(string name)
		{
			return children.Find(child => child.name == name);
		}

		public Transform FindChild(string name)
		{
			return Find(name);
		}

		public void Translate(Vector3 translation)
		{
			position = position + rotation * translation;
		}

		public void Rotate(Vector3 axis, float angle)
		{
			localRotation = localRotation * Quaternion.AngleAxis(angle, axis);
		}
	}
}
