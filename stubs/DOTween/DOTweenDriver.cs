// Stand-in for DOTween's hidden component (DG.Tweening): the frame loop's Update moves every tween on.
namespace DG.Tweening
{
	using UnityEngine;

	internal class DOTweenDriver : MonoBehaviour
	{
		private void Update()
		{
			DOTween.Update(Time.deltaTime);
		}
	}
}
