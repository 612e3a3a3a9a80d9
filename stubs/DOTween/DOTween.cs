// Stand-in for DOTween (DG.Tweening): the running tweens, advanced each frame by a hidden "[DOTween]" object.
namespace DG.Tweening
{
	using System;
	using System.Collections.Generic;
	using UnityEngine;

	public enum LogBehaviour
	{
		ErrorsOnly
	}

	public static class DOTween
	{
		// The ease of a new tween. DOTween's own default is OutQuad.
		public static Ease defaultEaseType = Ease.OutQuad;

		private static readonly List<Tween> s_Tweens = new List<Tween>();
		private static GameObject s_Driver;

		public static void Init(bool? recycleAllByDefault = null, bool? useSafeMode = null, LogBehaviour? logBehaviour = null)
		{
			EnsureDriver();
		}

		internal static Tweener Play(UnityEngine.Object target, float duration, Func<Action<float>> begin)
		{
			EnsureDriver();
			var tween = new Tweener(target, duration, begin);
			s_Tweens.Add(tween);
			return tween;
		}

		/// <summary>
		/// Stops the target's tweens, first jumping them to their end (with OnComplete) when asked.
		/// </summary>
		internal static int Kill(UnityEngine.Object target, bool complete)
		{
			int count = 0;
			foreach (Tween tween in s_Tweens.ToArray())
			{
				if (tween.m_Killed || !ReferenceEquals(tween.m_Target, target))
				{
					continue;
				}
				tween.m_Killed = true;
				count++;
				if (complete)
				{
					tween.Complete();
				}
			}
			s_Tweens.RemoveAll(t => t.m_Killed);
			return count;
		}

		/// <summary>
		/// Called by the driver each frame. Tweens made during this call start next frame.
		/// </summary>
		internal static void Update(float dt)
		{
			foreach (Tween tween in s_Tweens.ToArray())
			{
				if (!tween.m_Killed && tween.Advance(dt))
				{
					tween.m_Killed = true;
				}
			}
			s_Tweens.RemoveAll(t => t.m_Killed);
		}

		private static void EnsureDriver()
		{
			if (s_Driver == null)
			{
				s_Driver = new GameObject("[DOTween]");
				s_Driver.AddComponent<DOTweenDriver>();
				UnityEngine.Object.DontDestroyOnLoad(s_Driver);
			}
		}
	}
}
