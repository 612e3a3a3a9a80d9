// Stand-in for UnityEngine.Events.UnityEvent (Unity engine): runtime listeners only, called in order.
namespace UnityEngine.Events
{
	using System.Collections.Generic;

	public class UnityEvent
	{
		private readonly List<UnityAction> m_Calls = new List<UnityAction>();

		public void AddListener(UnityAction call)
		{
			m_Calls.Add(call);
		}

		public void RemoveAllListeners()
		{
			m_Calls.Clear();
		}

		public void Invoke()
		{
			// A copy, so a listener may add or remove listeners.
			foreach (UnityAction call in m_Calls.ToArray())
			{
				call();
			}
		}
	}

	public class UnityEvent<T0>
	{
		private readonly List<UnityAction<T0>> m_Calls = new List<UnityAction<T0>>();

		public void AddListener(UnityAction<T0> call)
		{
			m_Calls.Add(call);
		}

		public void RemoveAllListeners()
		{
			m_Calls.Clear();
		}

		public void Invoke(T0 arg0)
		{
			foreach (UnityAction<T0> call in m_Calls.ToArray())
			{
				call(arg0);
			}
		}
	}
}
