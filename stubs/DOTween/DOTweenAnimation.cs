// Stand-in for DOTween Pro's DOTweenAnimation (DG.Tweening): one transform tween set up by prefab fields.
namespace DG.Tweening
{
	using System;
	using UnityEngine;

	public class DOTweenAnimation : MonoBehaviour
	{
		public enum AnimationType
		{
			LocalMove,
			LocalRotate,
			Scale
		}

		public AnimationType animationType;
		public Vector3 endValueV3;
		public float duration = 1f;
		public float delay;
		public Ease easeType = Ease.OutQuad;
		// -1 loops forever.
		public int loops = 1;
		public LoopType loopType;
		public bool autoPlay = true;
		// The end value is added to the start value.
		public bool isRelative;

		[NonSerialized] private Tweener m_Tween;
		[NonSerialized] private bool m_HasStart;
		[NonSerialized] private Vector3 m_StartValue;

		private void Start()
		{
			if (autoPlay)
			{
				DORestart();
			}
		}

		/// <summary>
		/// Plays the tween again from the value it first started from, delay included.
		/// </summary>
		public void DORestart()
		{
			if (!m_HasStart)
			{
				m_StartValue = Value;
				m_HasStart = true;
			}
			if (m_Tween != null)
			{
				m_Tween.m_Killed = true;
			}
			Value = m_StartValue;
			Vector3 end = isRelative ? m_StartValue + endValueV3 : endValueV3;
			switch (animationType)
			{
				case AnimationType.LocalMove:
					m_Tween = transform.DOLocalMove(end, duration);
					break;
				case AnimationType.LocalRotate:
					m_Tween = transform.DOLocalRotate(end, duration, RotateMode.FastBeyond360);
					break;
				default:
					m_Tween = transform.DOScale(end, duration);
					break;
			}
			m_Tween.SetEase(easeType).SetDelay(delay).SetLoops(loops, loopType);
		}

		public void DOPause()
		{
			if (m_Tween != null)
			{
				m_Tween.m_Paused = true;
			}
		}

		// The transform value that the animation type moves.
		private Vector3 Value
		{
			get
			{
				switch (animationType)
				{
					case AnimationType.LocalMove:
						return transform.localPosition;
					case AnimationType.LocalRotate:
						return transform.localEulerAngles;
					default:
						return transform.localScale;
				}
			}
			set
			{
				switch (animationType)
				{
					case AnimationType.LocalMove:
						transform.localPosition = value;
						break;
					case AnimationType.LocalRotate:
						transform.localEulerAngles = value;
						break;
					default:
						transform.localScale = value;
						break;
				}
			}
		}
	}
}
