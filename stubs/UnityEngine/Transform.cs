// Stand-in for UnityEngine.Transform (Unity engine): hierarchy and world transforms, no renderer.
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public class Transform : Component
	{
		private Quaternion m_LocalRotation = Quaternion.identity;
		// Euler angles as last set, returned while the rotation is unchanged (Unity keeps such a hint).
		private Vector3 m_EulerHint;
		private bool m_HasEulerHint;
		private Transform m_Parent;
		internal readonly List<Transform> m_Children = new List<Transform>();

		#region Local and world values
		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = Vector3.one;

		public Quaternion localRotation
		{
			get { return m_LocalRotation; }
			set
			{
				m_LocalRotation = value;
				m_HasEulerHint = false;
			}
		}

		public Vector3 localEulerAngles
		{
			get { return m_HasEulerHint ? m_EulerHint : m_LocalRotation.eulerAngles; }
			set
			{
				m_LocalRotation = Quaternion.Euler(value);
				m_EulerHint = value;
				m_HasEulerHint = true;
			}
		}

		public Vector3 position
		{
			get { return m_Parent == null ? localPosition : m_Parent.TransformPoint(localPosition); }
			set { localPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation; }
			set { localRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		/// <summary>
		/// Multiplies the scales axis by axis and ignores rotation. Unity takes lossyScale from the
		/// world matrix, so the two differ under a rotated parent with non-uniform scale.
		/// </summary>
		public Vector3 lossyScale => m_Parent == null ? localScale : Vector3.Scale(m_Parent.lossyScale, localScale);

		public Vector3 forward => rotation * Vector3.forward;

		public Vector3 TransformPoint(Vector3 point)
		{
			Vector3 p = localPosition + m_LocalRotation * Vector3.Scale(localScale, point);
			return m_Parent == null ? p : m_Parent.TransformPoint(p);
		}

		public Vector3 InverseTransformPoint(Vector3 point)
		{
			Vector3 p = Quaternion.Inverse(m_LocalRotation) * ((m_Parent == null ? point : m_Parent.InverseTransformPoint(point)) - localPosition);
			return new Vector3(Div(p.x, localScale.x), Div(p.y, localScale.y), Div(p.z, localScale.z));
		}

		private static float Div(float a, float b) => b == 0 ? 0 : a / b;

		// Local axes (Space.Self), as Unity's default.
		public void Rotate(Vector3 eulers)
		{
			localRotation = m_LocalRotation * Quaternion.Euler(eulers);
		}

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}
		#endregion

		#region Hierarchy
		public Transform parent
		{
			get { return m_Parent; }
			set { SetParent(value, true); }
		}

		public int childCount => m_Children.Count;

		public Transform GetChild(int index) => m_Children[index];

		public void SetParent(Transform parent)
		{
			SetParent(parent, true);
		}

		public void SetParent(Transform parent, bool worldPositionStays)
		{
			if (parent == m_Parent)
			{
				return;
			}
			for (Transform p = parent; p != null; p = p.m_Parent)
			{
				if (p == this)
				{
					Debug.LogError($"Cannot parent {name} under its own child.");
					return;
				}
			}
			Vector3 pos = position, scale = lossyScale;
			Quaternion rot = rotation;
			GameObject oldRoot = gameObject.Root;
			Siblings.Remove(this);
			m_Parent = parent;
			if (parent == null)
			{
				gameObject.m_InScene = oldRoot.m_InScene;
			}
			Siblings.Add(this);
			if (worldPositionStays)
			{
				position = pos;
				rotation = rot;
				Vector3 ps = parent == null ? Vector3.one : parent.lossyScale;
				localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
			}
			PlayerLoop.Refresh(gameObject);
		}

		// The list this transform sits in: its parent's children, or the scene's roots (none for a template root).
		private List<Transform> Siblings => m_Parent != null ? m_Parent.m_Children
			: gameObject.m_InScene ? SceneManager.s_Roots : new List<Transform>();

		// Re-parents with no world-space fix-up and no messages (building a copy or a prefab).
		internal void SetParentQuiet(Transform parent)
		{
			Siblings.Remove(this);
			m_Parent = parent;
			Siblings.Add(this);
		}

		// Out of the hierarchy and the scene, for a destroyed object.
		internal void Detach()
		{
			Siblings.Remove(this);
			m_Parent = null;
			gameObject.m_InScene = false;
		}

		public int GetSiblingIndex() => Siblings.IndexOf(this);

		public void SetSiblingIndex(int index)
		{
			List<Transform> list = Siblings;
			list.Remove(this);
			list.Insert(System.Math.Clamp(index, 0, list.Count), this);
		}

		public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);

		// A child by name, or a path "A/B" below this one; inactive children are found too.
		public Transform Find(string n)
		{
			Transform t = this;
			foreach (string part in n.Split('/'))
			{
				Transform next = null;
				foreach (Transform c in t.m_Children)
				{
					if (c.name == part)
					{
						next = c;
						break;
					}
				}
				if (next == null)
				{
					return null;
				}
				t = next;
			}
			return t;
		}
		#endregion
	}
}
