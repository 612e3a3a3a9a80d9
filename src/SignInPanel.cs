/*
 * Login choice dialog. The social-login button opens a waiting panel and starts the adapter's
 * prompt, the guest button broadcasts OnLoginGuest, and the close button only hides. The login
 * result comes back as OnFBLoginEvent, registered in OnOpen, which removes the waiting panel and
 * hides this one. Each login choice logs a RedeemLogin analytics event tagged with its kind.
 */
using Ixberex;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
	/// <summary>
	/// 登陆
	/// </summary>
	public class SignInPanel : AbstractAnimPanel
	{
		#region MonoBehaviour
		#endregion

		#region AbstractPanel
		[SerializeField]
		private Button m_BtnFBLogin;
		[SerializeField]
		private Button m_BtnGuest;
		[SerializeField]
		private Button m_BtnClose;

		protected override void OnUIInit()
		{
			base.OnUIInit();

			m_BtnFBLogin.onClick.AddListener(OnClickLogin);
			m_BtnGuest.onClick.AddListener(OnClickGuest);
			m_BtnClose.onClick.AddListener(OnClickClose);
		}

		protected override void OnOpen()
		{
			base.OnOpen();

			RegisterEvent(SDKEventID.OnFBLoginEvent, OnFBLoginEvent);
		}

		protected override void OnClose()
		{
			base.OnClose();
		}

		protected override void OnPanelHideComplete()
		{
			base.OnPanelHideComplete();

			CloseSelfPanel();
		}
		#endregion

		#region Click
		/// <summary>
		/// 关闭面板
		/// </summary>
		private void OnClickClose()
		{
			AudioMgr.S.PlaySound(SoundButton.defaultClickSound);
			HideSelfWithAnim();
		}

		/// <summary>
		/// 点击进行Facebook登陆
		/// </summary>
		private void OnClickLogin()
		{
			AudioMgr.S.PlaySound(SoundButton.defaultClickSound);
			// The waiting panel opens before the prompt, so it stays up until OnFBLoginEvent
			// closes it.
			UIMgr.S.OpenPanel(UIID.NetWaitingPanel);
			FacebookSocialAdapter.S.PromptForLogin();
			DataAnalysisMgr.S.CustomEvent("RedeemLogin", "Facebook");
		}

		/// <summary>
		/// 尝试登录回调
		/// </summary>
		private void OnFBLoginEvent(int key, params object[] args)
		{
			UIMgr.S.ClosePanelAsUIID(UIID.NetWaitingPanel);
			// The waiting panel is closed even when the event carries no result; only in that case
			// does the dialog stay open.
			if (args == null || args.Length <= 0)
				return;

			bool loginSuccess = (bool)args[0];
			// Hides whether or not the login succeeded.
			HideSelfWithAnim();
		}

        /// <summary>
        /// 点击游客登录
        /// </summary>
        private void OnClickGuest()
		{
			AudioMgr.S.PlaySound(SoundButton.defaultClickSound);
			// The event is sent before the panel hides.
			EventSystem.S.Send(EventID.OnLoginGuest);
			DataAnalysisMgr.S.CustomEvent("RedeemLogin", "Guest");
			HideSelfWithAnim();
		}
        #endregion
    }
}
