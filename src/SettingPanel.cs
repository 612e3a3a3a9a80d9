/*
 * Settings dialog that binds the music and sound toggles to AudioMgr and offers share and close
 * actions. Listeners are added in OnOpen and removed in OnClose, so each opening attaches one copy
 * of each handler. Closing goes through HideSelfWithAnim, and OnPanelHideComplete then releases
 * the panel. A managed-back event naming this panel's uiID also hides it.
 */
using DG.Tweening;
using Ixberex;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
	public class SettingPanel : AbstractAnimPanel
	{
		[SerializeField]
		private Button m_BtnCloseMask;
		[SerializeField]
		private Button m_BtnClose;
		[SerializeField]
		private Toggle m_ToggleBGM;
		[SerializeField]
		private Toggle m_ToggleSound;
		[SerializeField]
		private Toggle m_ToggleNotify;
		[SerializeField]
		private Button m_BtnSupport;
		[SerializeField]
		private Button m_BtnShare;
		[SerializeField]
		private Button m_BtnCheat;
		[SerializeField]
		private Button m_BtnLogin;
		[SerializeField]
		private Button m_BtnPortrait;
		[SerializeField]
		private Image m_ImgTest;
		[SerializeField]
		private Text m_TxtDesc;

		#region AbstractPanel

		protected override void OnUIInit()
		{
			base.OnUIInit();
		}

		protected override void OnOpen()
		{
			base.OnOpen();
			OpenDependPanel<EngineUI>(EngineUI.MaskPanel);

			// Added on every open; OnClose's RemoveAllListeners keeps repeated openings from
			// stacking duplicate handlers.
			m_BtnCloseMask.onClick.AddListener(OnClickClose);
			m_BtnClose.onClick.AddListener(OnClickClose);
			m_ToggleBGM.onValueChanged.AddListener(OnToggleBGM);
			m_ToggleSound.onValueChanged.AddListener(OnToggleSound);
			m_ToggleNotify.onValueChanged.AddListener(OnToggleNotify);
			m_BtnShare.onClick.AddListener(OnClickShare);

			// These are assigned after the listeners are attached. If a stored setting differs
			// from the toggle's current state, onValueChanged fires OnToggleBGM or OnToggleSound,
			// which plays a click and writes the same value back.
			m_ToggleBGM.isOn = AudioMgr.S.isMusicEnable;
			m_ToggleSound.isOn = AudioMgr.S.isSoundEnable;
		}

		protected override void OnPanelOpen(params object[] args)
		{
			base.OnPanelOpen(args);
			// OnManagedBack is heard while the panel is open; OnBack filters it down to this
			// panel.
			RegisterEvent(EventID.OnManagedBack, OnBack);
		}

		protected override void OnClose()
		{
			m_BtnCloseMask.onClick.RemoveAllListeners();
			m_BtnClose.onClick.RemoveAllListeners();
			m_ToggleBGM.onValueChanged.RemoveAllListeners();
			m_ToggleSound.onValueChanged.RemoveAllListeners();
			m_ToggleNotify.onValueChanged.RemoveAllListeners();
			m_BtnShare.onClick.RemoveAllListeners();
		}

		protected override void OnPanelHideComplete()
		{
			base.OnPanelHideComplete();
			CloseSelfPanel();
		}

		#endregion

		#region Click
		private void OnClickClose()
		{
			// The cancel sound name comes from the constant table, with an empty string when the
			// key has no entry.
			AudioMgr.S.PlaySound(TDConstTable.QueryString(ConstType.SOUND_CANCEL, string.Empty));
			HideSelfWithAnim();
		}

		private void OnToggleBGM(bool isOn)
		{
			AudioMgr.S.PlaySound(SoundButton.defaultClickSound);
			AudioMgr.S.isMusicEnable = isOn;
		}

		private void OnToggleSound(bool isOn)
		{
			AudioMgr.S.PlaySound(SoundButton.defaultClickSound);
			AudioMgr.S.isSoundEnable = isOn;
		}

		private void OnToggleNotify(bool isOn)
		{
			// The notification toggle only logs its new state.
			Log.i("notify " + isOn);
		}

		private void OnClickShare()
		{
			AudioMgr.S.PlaySound(SoundButton.defaultClickSound);
			// The analytics event is recorded before the share request is made.
			DataAnalysisMgr.S.CustomEvent(Define.EVT_SHARE);
			SocialMgr.S.ShareTextWithURL("Such a Game!", "Such a Funny Game! Let's play!", "https://play.google.com/store/apps/details?id=com.example.puzzle"); 
		}
		#endregion

		#region Event

		void OnBack(int key, params object[] param)
		{
			if (param != null && param.Length > 0)
			{
				// param[0] is parsed from its text, so it can be an int or a numeric string. For
				// example, a value of 12 hides only the panel whose uiID is 12.
				int uiid = int.Parse(param[0].ToString());
				if (uiid == uiID)
				{
					HideSelfWithAnim();
				}
			}
		}
		#endregion

		#region BackKey

		public override BackKeyCodeResult OnBackKeyDown()
		{
			// The back key hides the panel without the cancel sound that the close buttons play.
			HideSelfWithAnim();
			return BackKeyCodeResult.PROCESS_AND_BLOCK;
		}
		#endregion
	}
}
