// Stand-in for UnityEngine.ParticleSystem (Unity engine): play state and module values, no particles drawn.
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		private bool m_PlayOnAwake = true;
		private bool m_Loop;
		private float m_Duration = 5f;
		private float m_StartDelay;
		private float m_StartLifetime = 5f;
		private bool m_EmissionEnabled = true;
		private float m_RateOverDistance;
		[System.NonSerialized] private bool m_Playing, m_WasActive;
		[System.NonSerialized] private float m_PlayTime;

		public MainModule main => new MainModule(this);
		public EmissionModule emission => new EmissionModule(this);

		// A system that does not loop stops once its last particle would die.
		public bool isPlaying => m_Playing && (m_Loop || Time.time - m_PlayTime < m_StartDelay + m_Duration + m_StartLifetime);

		public void Play()
		{
			m_Playing = true;
			m_PlayTime = Time.time;
		}

		public void Stop() => m_Playing = false;

		public void Clear()
		{
		}

		// Plays on becoming active (playOnAwake); stops when deactivated.
		internal override void Refresh()
		{
			bool active = gameObject.activeInHierarchy;
			if (active && !m_WasActive && m_PlayOnAwake)
			{
				Play();
			}
			else if (!active)
			{
				m_Playing = false;
			}
			m_WasActive = active;
		}

		public struct MainModule
		{
			private readonly ParticleSystem m_System;

			internal MainModule(ParticleSystem system)
			{
				m_System = system;
			}

			public bool loop => m_System.m_Loop;
			public float duration => m_System.m_Duration;
			public float startDelayMultiplier => m_System.m_StartDelay;
			public float startLifetimeMultiplier => m_System.m_StartLifetime;
		}

		public struct EmissionModule
		{
			private readonly ParticleSystem m_System;

			internal EmissionModule(ParticleSystem system)
			{
				m_System = system;
			}

			public bool enabled => m_System.m_EmissionEnabled;
			public float rateOverDistanceMultiplier => m_System.m_RateOverDistance;
		}
	}
}
