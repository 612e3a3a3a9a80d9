// Stand-in for Unity's player loop (Unity engine): runs frames, sends MonoBehaviour messages, destroys objects.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class PlayerLoop
	{
		internal const float FixedStep = 0.02f;
		internal static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
		private static readonly List<Object> s_PendingDestroy = new List<Object>();
		private static readonly Dictionary<(Type, string, int), MethodInfo> s_Methods = new Dictionary<(Type, string, int), MethodInfo>();
		private static double s_FixedAccumulator;

		#region Frame
		// One frame of deltaTime seconds: Start, FixedUpdate + physics, Update, coroutines, LateUpdate, destroys.
		public static void RunFrame(float deltaTime)
		{
			Input.BeginFrame();
			Time.frameCount++;
			Time.unscaledTime += deltaTime;
			float scaled = deltaTime * Time.timeScale;
			Time.time += scaled;
			RunStarts();
			s_FixedAccumulator += scaled;
			// Unlike Unity, which caps one frame's fixed-step time by Time.maximumDeltaTime, the
			// whole backlog runs here: a 1 s frame at time scale 1 gives 50 FixedUpdate steps.
			while (s_FixedAccumulator >= FixedStep - 1e-6)
			{
				s_FixedAccumulator -= FixedStep;
				Time.deltaTime = FixedStep;
				Broadcast("FixedUpdate");
				if (Physics.autoSimulation)
				{
					Physics.Simulate(FixedStep);
				}
			}
			Time.deltaTime = scaled;
			RunStarts();
			Broadcast("Update");
			Coroutine.StepAll();
			Broadcast("LateUpdate");
			ProcessDestroys();
		}

		// To every active MonoBehaviour, started or not.
		public static void SendApplicationPause(bool paused) => Broadcast("OnApplicationPause", paused, false);
		public static void SendApplicationFocus(bool focus) => Broadcast("OnApplicationFocus", focus, false);
		public static void SendApplicationQuit() => Broadcast("OnApplicationQuit", null, false);

		private static void RunStarts()
		{
			for (bool again = true; again;)
			{
				again = false;
				foreach (MonoBehaviour mb in s_Behaviours.ToArray())
				{
					if (mb.m_Live && !mb.m_Started && !mb.m_Destroyed)
					{
						mb.m_Started = again = true;
						Send(mb, "Start");
					}
				}
			}
		}

		private static void Broadcast(string message, object arg = null, bool startedOnly = true)
		{
			foreach (MonoBehaviour mb in s_Behaviours.ToArray())
			{
				if (mb.m_Live && (mb.m_Started || !startedOnly) && !mb.m_Destroyed)
				{
					Send(mb, message, arg);
				}
			}
		}
		#endregion

		#region Messages
		// Calls the named method (private or inherited too) if the script declares it; an exception is logged.
		internal static void Send(MonoBehaviour mb, string message, object arg = null)
		{
			MethodInfo m = arg == null ? null : Find(mb.GetType(), message, 1);
			object[] args = m != null ? new[] { arg } : null;
			m ??= Find(mb.GetType(), message, 0);
			if (m == null)
			{
				return;
			}
			try
			{
				m.Invoke(mb, args);
			}
			catch (TargetInvocationException e)
			{
				LogException(e.InnerException, mb, message);
			}
		}

		private static MethodInfo Find(Type type, string message, int argCount)
		{
			if (!s_Methods.TryGetValue((type, message, argCount), out MethodInfo found))
			{
				for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
				{
					found = Array.Find(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
						m => m.Name == message && m.GetParameters().Length == argCount && !m.IsGenericMethod);
				}
				s_Methods[(type, message, argCount)] = found;
			}
			return found;
		}

		internal static void LogException(Exception e, Object context, string where)
		{
			string trace = e.StackTrace?.Split('\n')[0].Trim();
			Debug.LogError($"{e.GetType().Name}: {e.Message} ({context?.GetType().Name}.{where}) {trace}");
		}
		#endregion

		#region Activation and destroy
		// Re-checks Awake/OnEnable/OnDisable for every component under go.
		internal static void Refresh(GameObject go)
		{
			var list = new List<Component>();
			Collect(go, list);
			list.ForEach(c => c.Refresh());
		}

		private static void Collect(GameObject go, List<Component> list)
		{
			list.AddRange(go.m_Components);
			foreach (Transform child in go.transform.m_Children)
			{
				Collect(child.gameObject, list);
			}
		}

		internal static void DeferDestroy(Object obj)
		{
			if (!ReferenceEquals(obj, null) && !s_PendingDestroy.Contains(obj))
			{
				s_PendingDestroy.Add(obj);
			}
		}

		private static void ProcessDestroys()
		{
			for (int i = 0; i < s_PendingDestroy.Count; i++)
			{
				DestroyNow(s_PendingDestroy[i]);
			}
			s_PendingDestroy.Clear();
		}

		// OnDisable, then OnDestroy (for awoken scripts), then the object (and its tree) compares equal to null.
		internal static void DestroyNow(Object obj)
		{
			var go = obj as GameObject;
			var list = new List<Component>();
			// A Transform is ignored silently here, whereas Unity refuses to destroy one and logs
			// an error.
			if (obj.m_Destroyed || obj is Transform)
			{
				return;
			}
			if (go != null)
			{
				Collect(go, list);
				list.ForEach(c => c.m_GameObject.m_Dying = true);
			}
			else if (obj is Component component)
			{
				list.Add(component);
				component.m_Dying = true;
			}
			list.ForEach(c => c.Refresh());
			foreach (Component c in list)
			{
				if (c is MonoBehaviour mb && mb.m_Awoken)
				{
					Send(mb, "OnDestroy");
				}
			}
			foreach (Component c in list)
			{
				c.OnDetach();
				c.m_Destroyed = true;
				c.m_GameObject.m_Destroyed |= go is object;
			}
			go?.transform.Detach();
			if (obj is Component destroyed)
			{
				destroyed.m_GameObject.m_Components.Remove(destroyed);
			}
			obj.m_Destroyed = true;
		}
		#endregion
	}
}
