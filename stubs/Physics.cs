// Stand-in for the Unity engine's physics, with no collision detection: bodies of mass 1 fall with
// gravity and move by their velocity each physics step; forces and torques added between steps are
// summed and change the velocities at the next step, as the engine's do; the host reports contacts.
namespace UnityEngine
{
	public enum ForceMode
	{
		Force = 0,
		Impulse = 1,
		VelocityChange = 2,
	}

	public class Collider : Component
	{
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public bool useGravity = true, isKinematic;
		Vector3 force, torque;

		public void Sleep()
		{
			velocity = angularVelocity = force = torque = Vector3.zero;
		}

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			this.force = this.force + Change(force, mode);
		}

		public void AddRelativeForce(float x, float y, float z, ForceMode mode = ForceMode.Force)
		{
			AddForce(transform.rotation * new Vector3(x, y, z), mode);
		}

		public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force)
		{
			this.torque = this.torque + Change(torque, mode);
		}

		static Vector3 Change(Vector3 amount, ForceMode mode)
		{
			return mode == ForceMode.Force ? amount * Time.fixedDeltaTime : amount;
		}

		internal void Move(float seconds)
		{
			if (!isKinematic && !destroyed && gameObject.activeInHierarchy)
			{
				velocity = velocity + force;
				angularVelocity = angularVelocity + torque;
				force = torque = Vector3.zero;
				if (useGravity)
				{
					velocity = velocity + new Vector3(0f, -9.81f, 0f) * seconds;
				}
				transform.position = transform.position + velocity * seconds;
			}
		}
	}
}
