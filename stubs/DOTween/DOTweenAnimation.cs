// Stand-in for DOTween Pro's DOTweenAnimation (DG.Tweening): a local rotation tween set up by prefab fields.
namespace DG.Tweening
{
	using System;
	using UnityEngine;

	public class DOTweenAnimation : MonoBehaviour
	{
		// The one type a prefab uses.
		public enum AnimationType
		{
			LocalRotate
		}

		public AnimationType animationType;
		public Vector3 endValueV3;
		public float duration = 1f;
		public Ease easeType = Ease.OutQuad;
		// -1 loops forever.
		public int loops = 1;

		[NonSerialized] private Tweener m_Tween;
		[NonSerialized] private bool m_HasStart;
		[NonSerialized] private Vector3 m_StartValue;

		private void Start()
		{
			DORestart();
		}

		/// <summary>
		/// Plays the tween again from the rotation it first started from.
		/// </summary>
		public void DORestart()
		{
			if (!m_HasStart)
			{
				m_StartValue = transform.localEulerAngles;
				m_HasStart = true;
			}
			if (m_Tween != null)
			{
				m_Tween.m_Killed = true;
			}
			transform.localEulerAngles = m_StartValue;
			m_Tween = transform.DOLocalRotate(endValueV3, duration, RotateMode.FastBeyond360);
			m_Tween.SetEase(easeType).SetLoops(loops);
		}

		public void DOPause()
		{
			if (m_Tween != null)
			{
				m_Tween.m_Paused = true;
			}
		}
	}
}
