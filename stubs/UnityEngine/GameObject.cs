// Stand-in for UnityEngine.GameObject (Unity engine): components, active state and Find over the stand-in scene.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_Components = new List<Component>();
		private readonly Transform m_Transform;
		internal bool m_ActiveSelf = true;
		// A root in the scene (not a prefab template); children follow their root.
		internal bool m_InScene;
		internal bool m_DontDestroy;
		internal bool m_Dying;

		public GameObject(string name) : this(name, true)
		{
		}

		internal GameObject(string name, bool inScene)
		{
			this.name = name;
			m_Transform = new Transform();
			Attach(m_Transform);
			m_InScene = inScene;
			if (inScene)
			{
				SceneManager.s_Roots.Add(m_Transform);
			}
		}

		public Transform transform => m_Transform;

		#region Active state
		public bool activeSelf => m_ActiveSelf;

		public bool activeInHierarchy => ActiveChain && Root.m_InScene && !m_Destroyed && !m_Dying;

		// Active self and all parents, scene or not (prefab templates answer too).
		internal bool ActiveChain => m_ActiveSelf && (m_Transform.parent == null || m_Transform.parent.gameObject.ActiveChain);

		internal GameObject Root => m_Transform.parent == null ? this : m_Transform.parent.gameObject.Root;

		public void SetActive(bool value)
		{
			if (m_ActiveSelf != value)
			{
				m_ActiveSelf = value;
				PlayerLoop.Refresh(this);
			}
		}
		#endregion

		#region Components
		internal void Attach(Component c)
		{
			c.m_GameObject = this;
			m_Components.Add(c);
			c.OnAttach();
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			c.Refresh();
			return c;
		}

		/// <summary>
		/// A type that is neither a Component nor an interface just finds nothing here and gives
		/// default, unlike Unity, which throws an ArgumentException for such a type.
		/// </summary>
		public T GetComponent<T>()
		{
			return GetComponent(typeof(T)) is T t ? t : default;
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in m_Components)
			{
				if (type.IsInstanceOfType(c))
				{
					return c;
				}
			}
			return null;
		}

		public T[] GetComponents<T>() => m_Components.OfType<T>().ToArray();

		// Depth first, this object first; inactive objects only when asked.
		public T GetComponentInChildren<T>(bool includeInactive = false)
		{
			T[] all = GetComponentsInChildren<T>(includeInactive);
			return all.Length > 0 ? all[0] : default;
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			var list = new List<T>();
			Collect(list, includeInactive);
			return list.ToArray();
		}

		private void Collect<T>(List<T> list, bool includeInactive)
		{
			if (includeInactive || ActiveChain)
			{
				list.AddRange(GetComponents<T>());
				foreach (Transform child in m_Transform.m_Children)
				{
					child.gameObject.Collect(list, includeInactive);
				}
			}
		}
		#endregion

		// An active object by name, or by path "A/B/C" from a root object.
		public static GameObject Find(string name)
		{
			int slash = name.IndexOf('/');
			foreach (Transform root in SceneManager.s_Roots.ToArray())
			{
				Transform found = slash < 0 ? Array.Find(root.GetComponentsInChildren<Transform>(), t => t.name == name)
					: root.name == name.Substring(0, slash) ? root.Find(name.Substring(slash + 1)) : null;
				if (found != null && found.gameObject.activeInHierarchy)
				{
					return found.gameObject;
				}
			}
			return null;
		}
	}
}
