// Stand-in for DOTween's Tween (DG.Tweening): one tween's settings and its advance in time.
namespace DG.Tweening
{
	using System;

	public delegate void TweenCallback();

	public enum Ease
	{
		Linear,
		OutQuad,
		InBack,
		OutBack,
		InBounce,
		OutBounce,
		OutElastic
	}

	public enum LoopType
	{
		Restart,
		Yoyo
	}

	public class Tween
	{
		internal UnityEngine.Object m_Target;
		internal float m_Duration;
		internal float m_Delay;
		internal Ease m_Ease = DOTween.defaultEaseType;
		internal int m_Loops = 1;
		internal LoopType m_LoopType;
		internal TweenCallback m_OnComplete;
		internal bool m_Paused;
		internal bool m_Killed;

		// Reads the start value when the tween starts and returns the setter of the eased time (0 start, 1 end).
		private readonly Func<Action<float>> m_Begin;
		private Action<float> m_Apply;
		private float m_Time;

		internal Tween(UnityEngine.Object target, float duration, Func<Action<float>> begin)
		{
			m_Target = target;
			m_Duration = duration;
			m_Begin = begin;
		}

		/// <summary>
		/// Moves the tween on by dt seconds; true when it is over (done, or its target destroyed).
		/// </summary>
		internal bool Advance(float dt)
		{
			if (m_Target == null)
			{
				return true;
			}
			if (m_Paused)
			{
				return false;
			}
			m_Time += dt;
			if (m_Time < m_Delay)
			{
				return false;
			}
			float t = m_Time - m_Delay;
			if (m_Duration <= 0f || (m_Loops > 0 && t >= m_Duration * m_Loops))
			{
				Complete();
				return true;
			}
			int loop = (int)(t / m_Duration);
			Evaluate(loop, t / m_Duration - loop);
			return false;
		}

		/// <summary>
		/// Jumps to the end of the last loop and calls OnComplete.
		/// </summary>
		internal void Complete()
		{
			if (m_Target == null)
			{
				return;
			}
			Evaluate(Math.Max(m_Loops, 1) - 1, 1f);
			if (m_OnComplete != null)
			{
				try
				{
					m_OnComplete();
				}
				catch (Exception e)
				{
					UnityEngine.Debug.LogError(e);
				}
			}
		}

		private void Evaluate(int loop, float t)
		{
			if (m_Apply == null)
			{
				m_Apply = m_Begin();
			}
			if (m_LoopType == LoopType.Yoyo && loop % 2 == 1)
			{
				t = 1f - t;
			}
			m_Apply(EaseValue(m_Ease, t));
		}

		#region Eases

		private static float EaseValue(Ease ease, float t)
		{
			const float s = 1.70158f;
			switch (ease)
			{
				case Ease.Linear:
					return t;
				case Ease.InBack:
					return t * t * ((s + 1f) * t - s);
				case Ease.OutBack:
					t -= 1f;
					return t * t * ((s + 1f) * t + s) + 1f;
				case Ease.InBounce:
					return 1f - Bounce(1f - t);
				case Ease.OutBounce:
					return Bounce(t);
				case Ease.OutElastic:
					return t <= 0f || t >= 1f ? t : MathF.Pow(2f, -10f * t) * MathF.Sin((t * 10f - 0.75f) * (2f * MathF.PI / 3f)) + 1f;
				default:
					return t * (2f - t);
			}
		}

		private static float Bounce(float t)
		{
			const float n = 7.5625f, d = 2.75f;
			if (t < 1f / d)
			{
				return n * t * t;
			}
			if (t < 2f / d)
			{
				t -= 1.5f / d;
				return n * t * t + 0.75f;
			}
			if (t < 2.5f / d)
			{
				t -= 2.25f / d;
				return n * t * t + 0.9375f;
			}
			t -= 2.625f / d;
			return n * t * t + 0.984375f;
		}

		#endregion
	}
}
