using System;
using System.Collections.Generic;

namespace Ixberex
{
	/// <summary>
	/// Event hub keyed by int: enum keys of every kind and plain ints share one key space.
	/// </summary>
	public class EventSystem : TSingleton<EventSystem>
	{
		private readonly Dictionary<int, List<OnEvent>> m_Handlers = new Dictionary<int, List<OnEvent>>();

		/// <summary>
		/// Adds the handler; registering the same handler twice for one key does nothing.
		/// </summary>
		public bool Register<T>(T key, OnEvent handler) where T : IConvertible
		{
			if (handler == null)
			{
				return false;
			}

			int id = key.ToInt32(null);
			List<OnEvent> list;
			if (!m_Handlers.TryGetValue(id, out list))
			{
				list = new List<OnEvent>();
				m_Handlers.Add(id, list);
			}
			if (list.Contains(handler))
			{
				return false;
			}
			list.Add(handler);
			return true;
		}

		public bool UnRegister<T>(T key, OnEvent handler) where T : IConvertible
		{
			List<OnEvent> list;
			return m_Handlers.TryGetValue(key.ToInt32(null), out list) && list.Remove(handler);
		}

		/// <summary>
		/// Calls every handler of the key, in register order; handlers may (un)register meanwhile.
		/// </summary>
		public bool Send<T>(T key, params object[] param) where T : IConvertible
		{
			int id = key.ToInt32(null);
			List<OnEvent> list;
			if (!m_Handlers.TryGetValue(id, out list) || list.Count == 0)
			{
				return false;
			}

			foreach (OnEvent handler in list.ToArray())
			{
				// Skips a handler that an earlier one removed.
				if (list.Contains(handler))
				{
					handler(id, param);
				}
			}
			return true;
		}
	}
}
