// Stand-in for DOTween's shortcuts (DG.Tweening): DO* tweens on transforms, UI graphics, materials and cameras.
namespace DG.Tweening
{
	using System;
	using UnityEngine;
	using UnityEngine.UI;

	public enum RotateMode
	{
		// The end angles are absolute and may be beyond 360: the angles move straight there.
		FastBeyond360
	}

	public static class ShortcutExtensions
	{
		// A fixed seed, so shakes repeat from run to run.
		private static readonly System.Random s_Random = new System.Random(7);

		#region Transform

		public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
		{
			return DOTween.Play(target, duration, () =>
			{
				Vector3 from = target.localScale;
				return t => target.localScale = from + (endValue - from) * t;
			});
		}

		public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
		{
			return DOTween.Play(target, duration, () =>
			{
				Vector3 from = target.localPosition;
				return t => target.localPosition = from + (endValue - from) * t;
			});
		}

		public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
		{
			return DOTween.Play(target, duration, () =>
			{
				float from = target.localPosition.y;
				return t =>
				{
					Vector3 p = target.localPosition;
					p.y = from + (endValue - from) * t;
					target.localPosition = p;
				};
			});
		}

		public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode)
		{
			return DOTween.Play(target, duration, () =>
			{
				Vector3 from = target.localEulerAngles;
				return t => target.localEulerAngles = from + (endValue - from) * t;
			});
		}

		public static Tweener DOShakePosition(this Transform target, float duration, float strength, int vibrato, float randomness, bool snapping)
		{
			return DOShakePosition(target, duration, new Vector3(strength, strength, strength), vibrato, randomness, snapping);
		}

		/// <summary>
		/// Shakes the local position through about vibrato points a second, fading out, and ends back at the start.
		/// The randomness angle is not used: each point is random on every axis within strength.
		/// </summary>
		public static Tweener DOShakePosition(this Transform target, float duration, Vector3 strength, int vibrato, float randomness, bool snapping)
		{
			return DOTween.Play(target, duration, () =>
			{
				Vector3 from = target.localPosition;
				int count = Math.Max(2, (int)(vibrato * duration) + 1);
				var points = new Vector3[count + 1];
				for (int i = 1; i < count; i++)
				{
					float fade = 1f - (float)i / count;
					points[i] = new Vector3(strength.x * Next(), strength.y * Next(), strength.z * Next()) * fade;
				}
				return t =>
				{
					float x = t * count;
					int i = Math.Min((int)x, count - 1);
					target.localPosition = from + points[i] + (points[i + 1] - points[i]) * (x - i);
				};
			}).SetEase(Ease.Linear);
		}

		public static int DOKill(this Component target, bool complete = false)
		{
			return DOTween.Kill(target, complete);
		}

		#endregion

		#region Others

		// Covers Text, Image and RawImage.
		public static Tweener DOFade(this Graphic target, float endValue, float duration)
		{
			return DOTween.Play(target, duration, () =>
			{
				float from = target.color.a;
				return t =>
				{
					Color c = target.color;
					c.a = from + (endValue - from) * t;
					target.color = c;
				};
			});
		}

		public static Tweener DOColor(this Material target, Color endValue, float duration)
		{
			return DOTween.Play(target, duration, () =>
			{
				Color from = target.color;
				return t => target.color = new Color(from.r + (endValue.r - from.r) * t, from.g + (endValue.g - from.g) * t,
					from.b + (endValue.b - from.b) * t, from.a + (endValue.a - from.a) * t);
			});
		}

		public static Tweener DOOrthoSize(this Camera target, float endValue, float duration)
		{
			return DOTween.Play(target, duration, () =>
			{
				float from = target.orthographicSize;
				return t => target.orthographicSize = from + (endValue - from) * t;
			});
		}

		#endregion

		private static float Next()
		{
			return (float)(s_Random.NextDouble() * 2.0 - 1.0);
		}
	}
}
