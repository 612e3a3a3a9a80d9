// Stand-in for UnityEngine.Coroutine (Unity engine): a running IEnumerator, stepped once a frame by PlayerLoop.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Coroutine
	{
		private static readonly List<Coroutine> s_Running = new List<Coroutine>();

		private readonly MonoBehaviour m_Owner;
		private readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
		private int m_ResumeFrame;
		private float m_WakeTime;
		private Coroutine m_WaitFor;
		private bool m_Done;

		// Runs to the first yield at once, as Unity does.
		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			m_Owner = owner;
			m_Stack.Push(routine);
			s_Running.Add(this);
			Advance();
		}

		internal void Stop() => m_Done = true;

		internal static void StopAll(MonoBehaviour owner)
		{
			foreach (Coroutine c in s_Running)
			{
				if (ReferenceEquals(c.m_Owner, owner))
				{
					c.m_Done = true;
				}
			}
		}

		internal static void StepAll()
		{
			foreach (Coroutine c in s_Running.ToArray())
			{
				if (!c.m_Done && (c.m_Owner == null || !c.m_Owner.gameObject.activeInHierarchy))
				{
					c.m_Done = true;
				}
				if (!c.m_Done && Time.frameCount >= c.m_ResumeFrame && Time.time >= c.m_WakeTime && (c.m_WaitFor == null || c.m_WaitFor.m_Done))
				{
					c.Advance();
				}
			}
			s_Running.RemoveAll(c => c.m_Done);
		}

		private void Advance()
		{
			m_WaitFor = null;
			m_ResumeFrame = Time.frameCount + 1;
			while (!m_Done && m_Stack.Count > 0)
			{
				IEnumerator top = m_Stack.Peek();
				try
				{
					if (!top.MoveNext())
					{
						m_Stack.Pop();
						continue;
					}
				}
				catch (Exception e)
				{
					PlayerLoop.LogException(e, m_Owner, "coroutine");
					break;
				}
				switch (top.Current)
				{
					case IEnumerator nested:
						m_Stack.Push(nested);
						continue;
					case WaitForSeconds wait:
						m_WakeTime = Time.time + wait.m_Seconds;
						break;
					case Coroutine other:
						m_WaitFor = other;
						break;
				}
				return;
			}
			m_Done = true;
		}
	}
}
