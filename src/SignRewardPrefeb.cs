/*
 * One day slot of the sign-in panel. Its button is exposed as BgButton so SignPanel can enable it;
 * clicking it records the sign in SignSystem's weekly state and then hides the owning panel. Init
 * must run before any click, since OnClickGet hides through m_Panel.
 */
using Ixberex;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
	/// <summary>
	/// 日签奖励
	/// </summary>
	public class SignRewardPrefeb : MonoBehaviour
	{
		#region UI

		[SerializeField]
		private Image m_BgImage;
		[SerializeField]
		private Image m_BottomImage;
		[SerializeField]
		private Text m_DayText;
		[SerializeField]
		private Button m_GetButton;
		[SerializeField]
		private Image m_MaskImage;
		[SerializeField]
		private SpriteRenderer m_CatImage;
		[SerializeField]
		private Image[] m_RewardImage;
		[SerializeField]
		private Text[] m_RewardText;
		#endregion

		public Button BgButton
		{
			get
			{
				return m_GetButton;
			}
		}

		private ResLoader m_Loader;
		private AbstractAnimPanel m_Panel;

		#region MonoBehaviour

		void Start()
		{
			// Added in Start, so once per slot lifetime rather than once per panel open.
			m_GetButton.onClick.AddListener(OnClickGet);
		}
		#endregion

		#region Event

		private void OnClickGet()
		{
			TSingleton<SignSystem>.S.weekSignState.Sign();
			// Disabled right away, so a second click before the hide animation ends cannot sign
			// twice.
			m_GetButton.interactable = false;
			m_Panel.HideSelfWithAnim();
		}
		#endregion

		#region Public

		public void Init(SignPanel panel)
		{
			m_Panel = panel;
		}

		public void SetData(ResLoader loader)
		{
			m_Loader = loader;
			UpdateUI();
		}
		#endregion

		#region UI
		private void UpdateUI()
		{
			int index = 0;
			// When signing is available the slot takes signAbleIndex; otherwise it takes the day
			// after the last sign, so lastSignIndex 3 gives 4.
			if (TSingleton<SignSystem>.S.weekSignState.isSignAble){
				index = TSingleton<SignSystem>.S.weekSignState.signAbleIndex;
			}
			else
			{
				index = TSingleton<SignSystem>.S.weekSignState.lastSignIndex + 1;
			}
		}
		#endregion
	}
}
