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
		private readonly IEnumerator m_Routine;
		private int m_ResumeFrame;
		private float m_WakeTime;
		private bool m_Done;

		// Runs to the first yield at once, as Unity does.
		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			m_Owner = owner;
			m_Routine = routine;
			s_Running.Add(this);
			Advance();
		}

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
				if (!c.m_Done && Time.frameCount >= c.m_ResumeFrame && Time.time >= c.m_WakeTime)
				{
					c.Advance();
				}
			}
			s_Running.RemoveAll(c => c.m_Done);
		}

		// To the next yield: null waits a frame, WaitForSeconds its time.
		private void Advance()
		{
			m_ResumeFrame = Time.frameCount + 1;
			try
			{
				m_Done = !m_Routine.MoveNext();
			}
			catch (Exception e)
			{
				PlayerLoop.LogException(e, m_Owner, "coroutine");
				m_Done = true;
			}
			if (!m_Done && m_Routine.Current is WaitForSeconds wait)
			{
				m_WakeTime = Time.time + wait.m_Seconds;
			}
		}
	}
}
