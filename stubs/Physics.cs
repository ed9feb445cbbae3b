// Stand-in for the Unity engine's physics parts and sound. Nothing is simulated: the start sets what
// physics would give (velocity, wheel rpm, the slips at a wheel's ground contact); the only
// collider a ray meets is the ground plane y = 0.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 centerOfMass;

		public Vector3 velocity;

		public bool freezeRotation;
	}

	public class AudioSource : Component
	{
		public float pitch = 1f;
	}

	/// <summary>
	/// Straight lines between its keys, flat beyond the first and last.
	/// </summary>
	public class AnimationCurve
	{
		private List<Vector2> keys = new List<Vector2>();

		public void AddKey(float time, float value)
		{
			keys.Add(new Vector2(time, value));
			keys.Sort((a, b) => a.x.CompareTo(b.x));
		}

		public float Evaluate(float time)
		{
			int i = keys.FindIndex(k => k.x >= time);
			if (i <= 0)
			{
				return keys.Count == 0 ? 0f : keys[i == 0 ? 0 : keys.Count - 1].y;
			}
			Vector2 a = keys[i - 1];
			Vector2 b = keys[i];
			return a.y + (b.y - a.y) * (time - a.x) / (b.x - a.x);
		}
	}

	public class Collider : Component
	{
	}

	public struct WheelFrictionCurve
	{
		public float stiffness;
	}

	public struct WheelHit
	{
		public float forwardSlip;

		public float sidewaysSlip;
	}

	public class WheelCollider : Collider
	{
		public float steerAngle;

		public float motorTorque;

		public float brakeTorque;

		public float rpm;

		public float radius;

		public float suspensionDistance;

		public WheelFrictionCurve forwardFriction;

		public WheelFrictionCurve sidewaysFriction;

		public WheelHit groundHit;

		/// <summary>
		/// Gives the slips that the start set while the ground is within reach of the wheel.
		/// </summary>
		public bool GetGroundHit(out WheelHit hit)
		{
			hit = groundHit;
			RaycastHit ground;
			return Physics.Raycast(transform.position, -transform.up, out ground, suspensionDistance + radius);
		}
	}

	public struct RaycastHit
	{
		public Vector3 point;
	}

	public static class Physics
	{
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = default(RaycastHit);
			float along = (0f - origin.y) / direction.y;
			if (!(along >= 0f && along * direction.magnitude <= maxDistance))
			{
				return false;
			}
			hitInfo.point = origin + direction * along;
			return true;
		}
	}
}
