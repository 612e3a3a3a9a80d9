using System;
using Ixberex;
using UnityEngine;

namespace SydaTia.Game
{
	/// <summary>
	/// Plays its particle system when enabled; once the system's duration is over it calls
	/// overCallback and gives the object back to its pool.
	/// </summary>
	public class ParticleCtrller : MonoBehaviour
	{
		public Action overCallback;

		private ParticleSystem m_Particle;
		private float m_Timer;
		private bool m_IsOver;

		private void OnEnable()
		{
			m_Timer = 0;
			m_IsOver = false;
			if (m_Particle == null) m_Particle = GetComponentInChildren<ParticleSystem>();
			if (m_Particle != null) m_Particle.Play();
		}

		private void Update()
		{
			if (m_IsOver) return;
			m_Timer += Time.deltaTime;
			if (m_Particle != null && m_Timer < m_Particle.main.duration) return;

			m_IsOver = true;
			var callback = overCallback;
			overCallback = null;
			if (callback != null) callback();
			TMonoSingleton<GameObjectPoolMgr>.S.Recycle(gameObject);
		}
	}
}
