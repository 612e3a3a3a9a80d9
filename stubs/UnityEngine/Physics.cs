// Stand-in for UnityEngine.Physics (Unity engine): plain step, no gravity; bodies bounce off boxes they enter.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Physics
	{
		internal static readonly List<Rigidbody> s_Bodies = new List<Rigidbody>();
		internal static readonly List<Collider> s_Colliders = new List<Collider>();

		public static bool autoSimulation { get; set; } = true;

		// Moves every non-kinematic body by its velocity; a body entering an active box bounces off the face it hit,
		// and both sides get OnCollisionEnter once the step is done.
		public static void Simulate(float step)
		{
			var hits = new List<(Rigidbody body, Collider other, Vector3 point, Vector3 impulse)>();
			foreach (Rigidbody body in s_Bodies.ToArray())
			{
				if (body == null || !body.gameObject.activeInHierarchy)
				{
					continue;
				}
				body.Integrate(step);
				if (!body.isKinematic)
				{
					Move(body, step, hits);
				}
			}
			foreach (var hit in hits)
			{
				Send(hit.body.gameObject, new Collision(hit.other.gameObject, hit.other.attachedRigidbody, hit.point, hit.impulse));
				var toOther = new Collision(hit.body.gameObject, hit.body, hit.point, hit.impulse);
				Send(hit.other.gameObject, toOther);
				Rigidbody otherBody = hit.other.attachedRigidbody;
				if (otherBody != null && otherBody.gameObject != hit.other.gameObject)
				{
					Send(otherBody.gameObject, toOther);
				}
			}
		}

		private static void Move(Rigidbody body, float step, List<(Rigidbody, Collider, Vector3, Vector3)> hits)
		{
			Vector3 p = body.transform.position, v = body.velocity;
			float left = 1f;
			for (int bounce = 0; bounce < 4 && left > 0; bounce++)
			{
				Vector3 move = v * (step * left);
				Collider first = null;
				float firstT = 1f;
				Vector3 normal = Vector3.zero;
				foreach (Collider col in s_Colliders)
				{
					if (col.gameObject.activeInHierarchy && col.attachedRigidbody != body)
					{
						col.GetBounds(out Vector3 c, out Vector3 e);
						if (Sweep(p, move, c, e, out float t, out Vector3 n) && t < firstT)
						{
							first = col;
							firstT = t;
							normal = n;
						}
					}
				}
				if (first == null)
				{
					p += move;
					break;
				}
				p += move * firstT + normal * 1e-4f;
				Vector3 bounced = v - normal * (2 * Vector3.Dot(v, normal));
				hits.Add((body, first, p, bounced - v));
				v = bounced;
				left *= 1 - firstT;
			}
			body.transform.position = p;
			body.velocity = v;
		}

		// Where the segment p..p+d enters the box (centre c, half size e), as a fraction of d, and the face normal.
		private static bool Sweep(Vector3 p, Vector3 d, Vector3 c, Vector3 e, out float t, out Vector3 normal)
		{
			float enter = float.MinValue, exit = float.MaxValue;
			normal = Vector3.zero;
			for (int k = 0; k < 3; k++)
			{
				float lo = c[k] - e[k], hi = c[k] + e[k];
				if (d[k] > -1e-9f && d[k] < 1e-9f)
				{
					if (p[k] <= lo || p[k] >= hi)
					{
						t = 0;
						return false;
					}
					continue;
				}
				float t1 = (lo - p[k]) / d[k], t2 = (hi - p[k]) / d[k];
				if (System.Math.Min(t1, t2) > enter)
				{
					enter = System.Math.Min(t1, t2);
					normal = Vector3.zero;
					normal[k] = d[k] > 0 ? -1 : 1;
				}
				exit = System.Math.Min(exit, System.Math.Max(t1, t2));
			}
			t = enter;
			return enter <= exit && enter >= 0 && enter <= 1;
		}

		// Collision messages reach scripts on active objects, disabled scripts too (as in Unity).
		private static void Send(GameObject go, Collision collision)
		{
			if (!go.activeInHierarchy)
			{
				return;
			}
			foreach (Component c in go.m_Components.ToArray())
			{
				if (c is MonoBehaviour mb && mb.m_Awoken)
				{
					PlayerLoop.Send(mb, "OnCollisionEnter", collision);
				}
			}
		}
	}
}
