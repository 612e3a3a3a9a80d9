// Stand-in for DOTween's Tweener (DG.Tweening): the tween that every DO* shortcut returns.
namespace DG.Tweening
{
	using System;

	public class Tweener : Tween
	{
		internal Tweener(UnityEngine.Object target, float duration, Func<Action<float>> begin)
			: base(target, duration, begin)
		{
		}
	}
}
