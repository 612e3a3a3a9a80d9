using System;
using System.Collections.Generic;
using UnityEngine;

namespace Ixberex
{
	/// <summary>
	/// Callbacks after a delay, on game (scaled) or real (unscaled) time, repeated or once. A
	/// callback gets how many times it has fired.
	/// </summary>
	public class Timer : TMonoSingleton<Timer>
	{
		private class Item
		{
			public int id;
			public Action<int> callback;
			public float interval;
			public int repeat;	// -1: for ever
			public bool real;
			public float due;
			public int tick;
		}

		private readonly List<Item> m_Items = new List<Item>();
		private int m_LastId;

		#region Public
		/// <summary>
		/// Once, after delay seconds of game time.
		/// </summary>
		public int Post2Scale(Action<int> callback, float delay)
		{
			return Add(callback, delay, 1, false);
		}

		/// <summary>
		/// Every interval seconds of real time, repeatCount times (-1 for ever).
		/// </summary>
		public int Post2Really(Action<int> callback, float interval, int repeatCount)
		{
			return Add(callback, interval, repeatCount, true);
		}

		public void Cancel(int timerId)
		{
			m_Items.RemoveAll(t => t.id == timerId);
		}
		#endregion

		private int Add(Action<int> callback, float interval, int repeat, bool real)
		{
			Item item = new Item();
			item.id = ++m_LastId;
			item.callback = callback;
			item.interval = interval;
			item.repeat = repeat;
			item.real = real;
			item.due = Now(real) + interval;
			m_Items.Add(item);
			return item.id;
		}

		private static float Now(bool real)
		{
			return real ? Time.unscaledTime : Time.time;
		}

		private void Update()
		{
			foreach (Item item in m_Items.ToArray())
			{
				// Skips timers cancelled by an earlier callback.
				if (Now(item.real) < item.due || !m_Items.Contains(item))
				{
					continue;
				}

				item.tick++;
				item.due += item.interval;
				if (item.repeat > 0 && item.tick >= item.repeat)
				{
					m_Items.Remove(item);
				}
				item.callback(item.tick);
			}
		}
	}
}
