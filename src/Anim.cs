using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
	/// <summary>
	/// Small UI animations.
	/// </summary>
	public static class Anim
	{
		/// <summary>
		/// Endless shine: after delay the image fades and grows to scale, then back, over duration.
		/// </summary>
		public static void PlayShine(Image image, float duration, float delay, float scale)
		{
			if (image == null) return;
			image.DOFade(0.3f, duration).SetDelay(delay).SetLoops(-1, LoopType.Yoyo);
			image.transform.DOScale(Vector3.one * scale, duration).SetDelay(delay).SetLoops(-1, LoopType.Yoyo);
		}
	}
}
