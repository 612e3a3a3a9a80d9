/*
 * Weekly sign-in dialog built from the m_Signs slots. Each slot receives this panel in OnUIInit
 * and the shared loader on every open. Only the slot whose position equals signAbleIndex gets a
 * clickable button, and clicking it signs and hides this panel. The mask opened with the panel is
 * closed in OnPanelHideComplete before the panel releases itself.
 */
using Ixberex;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
	/// <summary>
	/// 签到面板
	/// </summary>
	public class SignPanel : AbstractAnimPanel
	{
		private ResLoader m_Loader;

		#region AbstractPanel
		[SerializeField]
		private Button m_CloseBtn;
		[SerializeField]
		private SignRewardPrefeb[] m_Signs;

		/// <summary>
		/// 初始化 AbstractPanel
		/// </summary>
		protected override void OnUIInit()
		{
			base.OnUIInit();

			m_CloseBtn.onClick.AddListener(OnClickClose);

			// 初始化LOADER
			m_Loader = ResLoader.Allocate("SignPanel");

			// Slots learn their owning panel once, so a click can hide it.
			for (int i = 0; i < m_Signs.Length; i++)
			{
				m_Signs[i].Init(this);
			}
		}

		protected override void OnOpen()
		{
			base.OnOpen();

			OpenDependPanel<EngineUI>(EngineUI.MaskPanel);

			for (int i = 0; i < m_Signs.Length; i++)
			{
				m_Signs[i].SetData(m_Loader);
				// Slot position is compared with signAbleIndex. With signAbleIndex 2, only the
				// third slot's button is clickable and every other slot's button is disabled.
				m_Signs[i].BgButton.interactable = i == TSingleton<SignSystem>.S.weekSignState.signAbleIndex;
			}
		}
		/// <summary>
		/// 摧毁之前调用
		/// </summary>
		protected override void BeforDestroy()
		{
			base.BeforDestroy();
			m_CloseBtn.onClick.RemoveAllListeners();
		}
		/// <summary>
		/// 面板完全隐藏调用
		/// </summary>
		protected override void OnPanelHideComplete()
		{
			base.OnPanelHideComplete();
			// The mask is closed before CloseSelfPanel releases this panel.
			CloseDependPanel<EngineUI>(EngineUI.MaskPanel);

			CloseSelfPanel();
		}
		#endregion

		#region UIEvent
		/// <summary>
		/// 关闭
		/// </summary>
		private void OnClickClose()
		{
			// 播放点击音效
			AudioMgr.S.PlaySound(SoundButton.defaultClickSound);

			HideSelfWithAnim();
		}
		#endregion
	}
}
