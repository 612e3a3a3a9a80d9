// Stand-in for UnityEngine.Rigidbody (Unity engine): velocity and forces, moved by the plain physics step.
using System;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		private const float MaxAngularVelocity = 7f;
		[NonSerialized] private Vector3 m_Force, m_DeltaV, m_Torque, m_DeltaW;

		public Vector3 velocity { get; set; }
		public Vector3 angularVelocity { get; set; }
		public bool isKinematic { get; set; }
		public RigidbodyConstraints constraints { get; set; }

		// Mass is 1: an impulse is a velocity change.
		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			Add(ref m_Force, ref m_DeltaV, force, mode);
		}

		public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force)
		{
			Add(ref m_Torque, ref m_DeltaW, torque, mode);
		}

		private static void Add(ref Vector3 continuous, ref Vector3 instant, Vector3 v, ForceMode mode)
		{
			if (mode == ForceMode.Force || mode == ForceMode.Acceleration)
			{
				continuous += v;
			}
			else
			{
				instant += v;
			}
		}

		internal override void OnAttach() => Physics.s_Bodies.Add(this);
		internal override void OnDetach() => Physics.s_Bodies.Remove(this);

		// Applies the forces gathered since the last step and the constraints; rotates by the angular velocity.
		internal void Integrate(float dt)
		{
			if (!isKinematic)
			{
				velocity = Constrain(velocity + m_DeltaV + m_Force * dt, 0);
				Vector3 w = Constrain(angularVelocity + m_DeltaW + m_Torque * dt, 3);
				angularVelocity = w.magnitude > MaxAngularVelocity ? w.normalized * MaxAngularVelocity : w;
				if (w.sqrMagnitude > 0)
				{
					transform.rotation = Quaternion.AngleAxis(angularVelocity.magnitude * dt * Mathf.Rad2Deg, w) * transform.rotation;
				}
			}
			m_Force = m_DeltaV = m_Torque = m_DeltaW = Vector3.zero;
		}

		// Zeroes the frozen axes; shift 0 reads the FreezePosition flags, 3 the FreezeRotation flags.
		internal Vector3 Constrain(Vector3 v, int shift)
		{
			int c = (int)constraints >> shift;
			return new Vector3((c & 2) != 0 ? 0 : v.x, (c & 4) != 0 ? 0 : v.y, (c & 8) != 0 ? 0 : v.z);
		}
	}
}
