// Stand-in for UnityEngine.Object (Unity engine): names, Instantiate, Destroy; a destroyed object equals null.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		private string m_Name = "";
		internal bool m_Destroyed;

		public string name
		{
			get { return GetName(); }
			set { SetName(value); }
		}

		internal virtual string GetName() => m_Name;
		internal virtual void SetName(string value) => m_Name = value;

		#region Statics
		public static void Destroy(Object obj)
		{
			PlayerLoop.DeferDestroy(obj);
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)ObjectCloner.Clone(original, null);
		}

		public static Object Instantiate(Object original)
		{
			return ObjectCloner.Clone(original, null);
		}

		public static Object Instantiate(Object original, Transform parent)
		{
			return ObjectCloner.Clone(original, parent);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null)
			{
				// Any object's root is marked here, whereas Unity accepts only root objects or
				// their components and just logs a warning for others.
				go.Root.m_DontDestroy = true;
			}
		}

		// The first component of type T on an active object in the scene.
		public static T FindObjectOfType<T>() where T : Object
		{
			foreach (Transform root in SceneManagement.SceneManager.s_Roots)
			{
				if (root.gameObject.activeInHierarchy && root.GetComponentInChildren<T>() is T found)
				{
					return found;
				}
			}
			return null;
		}
		#endregion

		#region Unity null
		private static bool IsNull(Object o) => ReferenceEquals(o, null) || o.m_Destroyed;

		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) => !(a == b);

		public override bool Equals(object other) => other is Object o ? this == o : other == null && IsNull(this);
		public override int GetHashCode() => base.GetHashCode();
		public override string ToString() => $"{name} ({GetType().FullName})";
		#endregion
	}
}
