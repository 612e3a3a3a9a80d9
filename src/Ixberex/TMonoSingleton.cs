using System;
using UnityEngine;

namespace Ixberex
{
	/// <summary>
	/// MonoBehaviour singleton: S finds the instance in the scene, or else creates a GameObject for
	/// it (at the TMonoSingletonAttribute path if the class has one) that survives scene loads.
	/// </summary>
	public abstract class TMonoSingleton<T> : MonoSingleton where T : TMonoSingleton<T>
	{
		private static T s_Instance;

		public static T S
		{
			get
			{
				if (s_Instance == null)
				{
					s_Instance = UnityEngine.Object.FindObjectOfType<T>();
					if (s_Instance == null)
					{
						s_Instance = CreateAtPath().AddComponent<T>();
					}
					s_Instance.OnSingletonInit();
				}
				return s_Instance;
			}
		}

		/// <summary>
		/// Called once, when S first finds or creates the instance.
		/// </summary>
		public virtual void OnSingletonInit()
		{
		}

		private static GameObject CreateAtPath()
		{
			var attr = (TMonoSingletonAttribute)Attribute.GetCustomAttribute(typeof(T), typeof(TMonoSingletonAttribute));
			string path = attr != null && !string.IsNullOrEmpty(attr.path) ? attr.path : typeof(T).Name;

			Transform parent = null;
			foreach (string name in path.Split('/'))
			{
				Transform node = parent != null ? parent.Find(name) : FindRoot(name);
				if (node == null)
				{
					node = new GameObject(name).transform;
					if (parent != null)
					{
						node.SetParent(parent);
					}
					else
					{
						DontDestroyOnLoad(node.gameObject);
					}
				}
				parent = node;
			}
			return parent.gameObject;
		}

		private static Transform FindRoot(string name)
		{
			GameObject go = GameObject.Find(name);
			return go != null && go.transform.parent == null ? go.transform : null;
		}
	}
}
