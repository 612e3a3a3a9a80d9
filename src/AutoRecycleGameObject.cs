/*
 * Schedules a scaled-time Timer callback whenever the object is enabled or its delay is changed,
 * and when it fires returns the object to the pool. Disabling cancels the pending callback so no
 * stale timer fires for the object.
 */
using Ixberex;
using UnityEngine;

namespace SydaTia.Game
{
	public class AutoRecycleGameObject : MonoBehaviour
	{
		[SerializeField]
		private float m_DelayTime = 1f;
		int m_Timer = -1;

		public float delayTime {
			get { return m_DelayTime; }
			set {
				m_DelayTime = value;
				StartTimer ();
			}
		}

		private void OnEnable ()
		{
			StartTimer ();
		}

		private void StartTimer ()
		{
			// Only positive ids are treated as live timers, and -1 marks none, so a restart drops
			// the previous callback before posting a new one.
			if (m_Timer > 0)
				CancelTimer ();
			m_Timer = TMonoSingleton<Timer>.S.Post2Scale (OnTimerTick, m_DelayTime);
		}

		private void OnTimerTick (int tick)
		{
			CancelTimer ();
			TMonoSingleton<GameObjectPoolMgr>.S.Recycle (gameObject);
		}

		private void OnDisable ()
		{
			CancelTimer ();
		}

		private void CancelTimer ()
		{
			if (MonoSingleton.isApplicationQuit)
				return;
			if (m_Timer > 0) {
				TMonoSingleton<Timer>.S.Cancel (m_Timer);
				m_Timer = -1;
			}
		}
	}
}
