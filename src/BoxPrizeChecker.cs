/*
 * Prize box placed with ShowBox, moved with UpdatePos and moved to -5000 on every axis by HideBox.
 * Awake saves the body's local pose so each ShowBox can restore it and restart the idle tween.
 * OnBoxGet plays the collect sequence: a spin with a bounce up to 1.1 times scale, then the open
 * animation, coins and sound. After a one-second delay the body shrinks to zero and is parked at
 * -5000.
 */
namespace SydaTia.Game
{
	using UnityEngine;
	using DG.Tweening;
	using Ixberex;

	public class BoxPrizeChecker : MonoBehaviour
	{
		[SerializeField] private DOTweenAnimation m_Tween;
		[SerializeField] private ParticleSystem m_Coins;
		[SerializeField] private Animation m_Anim;
		[SerializeField] private Transform m_Body;

		private Vector3 m_InitPos;
		private Vector3 m_InitAngle;
		private Vector3 m_InitScale;
		private bool m_Showed;

		public bool Showing { get { return m_Showed; } }

		private void Awake()
		{
			m_InitPos = m_Body.localPosition;
			m_InitAngle = m_Body.localEulerAngles;
			m_InitScale = m_Body.localScale;
		}

		public void ShowBox(Vector3 pos)
		{
			transform.position = pos;
			// A box collected before comes back to its first pose, not shrunk and parked.
			m_Body.localPosition = m_InitPos;
			m_Body.localEulerAngles = m_InitAngle;
			m_Body.localScale = m_InitScale;
			m_Showed = true;
			m_Tween.DORestart();
		}

		private void Update()
		{
		}

		public void UpdatePos(Vector3 pos)
		{
			this.transform.position = pos;
		}

		public void HideBox()
		{
			m_Showed = false;
			transform.position = Vector3.one * -5000f;
		}

		public void OnBoxGet()
		{
			// The flag makes repeat calls do nothing until the next ShowBox.
			if (!m_Showed)
				return;
			m_Showed = false;
			m_Tween.DOPause();
			// The idle tween is paused and its rotation zeroed so the 540-degree spin starts from
			// a level pose.
			m_Tween.transform.localEulerAngles = Vector3.zero;
			m_Body.DOLocalRotate(Vector3.up * 540, 0.3f, RotateMode.FastBeyond360);
			m_Body.DOScale(m_InitScale * 1.1f, 0.3f).SetEase(Ease.OutBounce).OnComplete(() =>
			{
				m_Anim.Play("anim_openbox",PlayMode.StopAll);
				m_Coins.Play();
				TMonoSingleton<AudioMgr>.S.PlaySound("Effect_Levelup");
				m_Body.DOScale(Vector3.zero, 0.3f).SetDelay(1).SetEase(Ease.InBounce).OnComplete(() =>
				{
					m_Body.position = Vector3.one * -5000;
				});
			});
		}
	}
}
