// Stand-in for UnityEngine.Component (Unity engine): a part of a GameObject.
using System;

namespace UnityEngine
{
	public class Component : Object
	{
		[NonSerialized] internal GameObject m_GameObject;
		[NonSerialized] internal bool m_Dying;

		public GameObject gameObject => m_GameObject;
		public Transform transform => m_GameObject?.transform;

		internal override string GetName() => m_GameObject != null ? m_GameObject.name : base.GetName();
		internal override void SetName(string value)
		{
			if (m_GameObject != null)
			{
				m_GameObject.name = value;
			}
			else
			{
				base.SetName(value);
			}
		}

		public T GetComponent<T>() => m_GameObject.GetComponent<T>();
		public Component GetComponent(Type type) => m_GameObject.GetComponent(type);
		public T GetComponentInChildren<T>(bool includeInactive = false) => m_GameObject.GetComponentInChildren<T>(includeInactive);
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => m_GameObject.GetComponentsInChildren<T>(includeInactive);

		#region Engine hooks
		// Joined to / removed from its GameObject (registries of bodies, colliders, behaviours).
		internal virtual void OnAttach()
		{
		}

		internal virtual void OnDetach()
		{
		}

		// The object's active state, or this component's, may have changed.
		internal virtual void Refresh()
		{
		}
		#endregion
	}
}
