// Stand-in for UnityEngine.ParticleSystem (Unity engine): module values; no particles are drawn.
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		private bool m_Loop;
		private float m_Duration = 5f;
		private float m_StartDelay;
		private float m_StartLifetime = 5f;
		private bool m_EmissionEnabled = true;
		private float m_RateOverDistance;

		public MainModule main => new MainModule(this);
		public EmissionModule emission => new EmissionModule(this);

		/// <summary>
		/// Does nothing here; Unity's Play starts emitting particles.
		/// </summary>
		public void Play()
		{
		}

		/// <summary>
		/// Does nothing here; Unity's Clear removes live particles.
		/// </summary>
		public void Clear()
		{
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
