using DG.Tweening;
using UnityEngine;

namespace Ixberex
{
	/// <summary>
	/// Panel with a short scale tween on show and on hide.
	/// </summary>
	public abstract class AbstractAnimPanel : AbstractPanel
	{
		private const float ANIM_TIME = 0.2f;
		private const float ANIM_SCALE = 0.8f;

		private bool m_Hiding;

		#region Hooks
		protected virtual void OnPanelOpen(params object[] args)
		{
		}

		protected virtual void OnPanelShowComplete()
		{
		}

		protected virtual void OnPanelHideBegin()
		{
		}

		/// <summary>
		/// Subclasses close the panel here (CloseSelfPanel).
		/// </summary>
		protected virtual void OnPanelHideComplete()
		{
		}
		#endregion

		internal override void PanelOpen(object[] args)
		{
			m_Hiding = false;
			base.PanelOpen(args);
			OnPanelOpen(args);

			// A hook may already have started hiding.
			if (!m_Hiding)
			{
				transform.DOKill();
				transform.localScale = Vector3.one * ANIM_SCALE;
				transform.DOScale(Vector3.one, ANIM_TIME).OnComplete(OnPanelShowComplete);
			}
		}

		/// <summary>
		/// OnPanelHideBegin, the hide tween, then OnPanelHideComplete; repeated calls while hiding
		/// are ignored.
		/// </summary>
		public void HideSelfWithAnim()
		{
			if (m_Hiding)
			{
				return;
			}
			m_Hiding = true;

			OnPanelHideBegin();
			transform.DOKill();
			transform.DOScale(Vector3.one * ANIM_SCALE, ANIM_TIME).OnComplete(OnPanelHideComplete);
		}
	}
}
