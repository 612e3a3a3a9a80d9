// Stand-in for UnityEngine.Rigidbody (Unity engine): velocity and impulses, moved by the plain physics step.
using System;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		private const float MaxAngularVelocity = 7f;
		[NonSerialized] private Vector3 m_DeltaV, m_DeltaW;

		public Vector3 velocity { get; set; }
		public Vector3 angularVelocity { get; set; }
		public bool isKinematic { get; set; }
		public RigidbodyConstraints constraints { get; set; }

		// The game gives impulses only; mass is 1, so an impulse is a velocity change.
		public void AddForce(Vector3 force, ForceMode mode)
		{
			m_DeltaV += force;
		}

		public void AddTorque(Vector3 torque, ForceMode mode)
		{
			m_DeltaW += torque;
		}

		internal override void OnAttach() => Physics.s_Bodies.Add(this);
		internal override void OnDetach() => Physics.s_Bodies.Remove(this);

		// Applies the impulses gathered since the last step; rotates by the angular velocity, frozen axes kept still.
		internal void Integrate(float dt)
		{
			if (!isKinematic)
			{
				velocity += m_DeltaV;
				Vector3 w = angularVelocity + m_DeltaW;
				w = new Vector3((constraints & RigidbodyConstraints.FreezeRotationX) != 0 ? 0 : w.x, w.y,
					(constraints & RigidbodyConstraints.FreezeRotationZ) != 0 ? 0 : w.z);
				angularVelocity = w.magnitude > MaxAngularVelocity ? w.normalized * MaxAngularVelocity : w;
				if (w.sqrMagnitude > 0)
				{
					transform.rotation = Quaternion.AngleAxis(angularVelocity.magnitude * dt * Mathf.Rad2Deg, w) * transform.rotation;
				}
			}
			m_DeltaV = m_DeltaW = Vector3.zero;
		}
	}
}
