/*
 * Wall piece that records its start position, tints its child renderer and sends an OnCheckerHit
 * event carrying itself when a bullet strikes it. OnReset moves it back to the recorded spot.
 */
namespace SydaTia.Game
{
	using UnityEngine;
	using DG.Tweening;
	using Ixberex;

	public class BingoChecker : MonoBehaviour
	{
		private Vector3 m_InitPos;
		private Renderer m_Render;

		public Color layerColor { get { return m_Render != null ? m_Render.material.color : Color.white; } }

		public void RecordInitial(Color c)
		{
			m_InitPos = this.transform.localPosition;
			m_Render = GetComponentInChildren<Renderer>();
			if (m_Render != null) m_Render.material.color = c;
		}

		public void OnReset()
		{
			this.transform.localPosition = m_InitPos;
		}

		void OnCollisionEnter(Collision other)
		{
			var bullet = other.gameObject.GetComponent<BulletBase>();
			// isHit is set first, so a bullet already counted is ignored on later contacts. The
			// hit event goes out either way, but shake and sound play only while gameplay is
			// running.
			if (bullet != null && !bullet.isHit)
			{
				bullet.isHit = true;
				bullet.Reset(false);
				OnCheckerHit();
				if (TMonoSingleton<GameplayMgr>.S.isPlaying)
				{
					TMonoSingleton<GameCamMgr>.S.ShakeExtraOnce(0.1f, 5f, 0.1f);
					TMonoSingleton<AudioMgr>.S.PlaySound("Effect_Hardwall");
				}
			}
		}

		private void OnCheckerHit()
		{
			TSingleton<EventSystem>.S.Send(EventID.OnCheckerHit, this);
		}
	}
}
