// Stand-in for EZ Camera Shake's CameraShakeInstance (EZCameraShake): one shake with its fade and noise.
namespace EZCameraShake
{
	using System;
	using UnityEngine;

	public class CameraShakeInstance
	{
		private readonly float m_Seed;
		private float m_Tick;
		// Current strength 0..1, where it is heading, and the times to get there.
		private float m_Fade;
		private float m_FadeTarget = 1f;
		private float m_FadeInTime;
		private float m_FadeOutTime;
		// A sustained shake stays at full strength; otherwise it fades out once faded in.
		private bool m_Sustain;

		public Vector3 PositionInfluence { get; set; }
		public Vector3 RotationInfluence { get; set; }
		public bool DeleteOnInactive { get; set; } = true;
		public float Magnitude { get; set; }
		public float Roughness { get; set; }

		internal CameraShakeInstance(float magnitude, float roughness, float fadeInTime, float fadeOutTime, bool sustain, float seed)
		{
			Magnitude = magnitude;
			Roughness = roughness;
			m_FadeInTime = fadeInTime;
			m_FadeOutTime = fadeOutTime;
			m_Sustain = sustain;
			m_Seed = seed;
		}

		// Faded out and not fading in.
		internal bool IsInactive
		{
			get { return m_Fade <= 0f && m_FadeTarget <= 0f; }
		}

		public void StartFadeIn(float fadeInTime)
		{
			m_FadeInTime = fadeInTime;
			m_FadeTarget = 1f;
			m_Sustain = true;
		}

		public void StartFadeOut(float fadeOutTime)
		{
			m_FadeOutTime = fadeOutTime;
			m_FadeTarget = 0f;
			m_Sustain = false;
		}

		/// <summary>
		/// Moves the fade and the noise on by dt; returns the shake amount on each axis (-magnitude..magnitude).
		/// </summary>
		internal Vector3 UpdateShake(float dt)
		{
			if (m_Fade < m_FadeTarget)
			{
				m_Fade = m_FadeInTime > 0f ? Math.Min(m_FadeTarget, m_Fade + dt / m_FadeInTime) : m_FadeTarget;
				if (m_Fade >= 1f && !m_Sustain)
				{
					m_FadeTarget = 0f;
				}
			}
			else if (m_Fade > m_FadeTarget)
			{
				m_Fade = m_FadeOutTime > 0f ? Math.Max(m_FadeTarget, m_Fade - dt / m_FadeOutTime) : m_FadeTarget;
			}
			m_Tick += dt * Roughness;
			float amount = Magnitude * m_Fade;
			return new Vector3(Noise(m_Tick, m_Seed), Noise(m_Tick, m_Seed + 31f), Noise(m_Tick, m_Seed + 67f)) * amount;
		}

		// Smooth value noise in -1..1: random heights at whole numbers, eased between them.
		private static float Noise(float x, float seed)
		{
			float i = MathF.Floor(x);
			float f = x - i;
			f = f * f * (3f - 2f * f);
			return Hash(i, seed) + (Hash(i + 1f, seed) - Hash(i, seed)) * f;
		}

		private static float Hash(float i, float seed)
		{
			float h = MathF.Sin(i * 12.9898f + seed * 78.233f) * 43758.547f;
			return (h - MathF.Floor(h)) * 2f - 1f;
		}
	}
}
