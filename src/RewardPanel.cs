/*
 * Shows a coin reward, and optionally a cash figure, passed in when the panel opens, then credits
 * the coins once and closes. The close, claim and back-key paths all credit the base amount. The
 * multiplier button plays a rewarded ad, and a completed view credits the amount times
 * m_RewardRate instead. m_Rewarded is reset on each open and lets only the first of these paths
 * pay out before HideSelfWithAnim runs and OnPanelHideComplete releases the panel.
 */
using Ixberex;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
	/// <summary>
	/// 奖励面板
	/// </summary>
	public class RewardPanel : AbstractAnimPanel
	{
		#region MonoBehaviour
		#endregion

		#region AbstractPanel
		[SerializeField]
		private Button m_BtnClose;
		[SerializeField]
		private Button m_BtnClaim;
		[SerializeField]
		private Button m_BtnDouble;
		[SerializeField]
		private Text m_TxtDouble;
		[SerializeField]
		private Text m_TxtReward;
		[SerializeField]
		private Text m_TxtRewardCash;
		[SerializeField]
		private GameObject m_ObjReward;
		[SerializeField]
		private GameObject m_ObjRewardCash;

		/// <summary>
		/// Set by the first GetReward call of an opening, so a second click or a late ad callback
		/// adds no more coins.
		/// </summary>
		private bool m_Rewarded;
		private int m_RewardNum;
		private float m_RewardCash;
		private int m_RewardRate = 2;

		protected override void OnUIInit()
		{
			base.OnUIInit();

			// The close button also goes through the claim, so dismissing the panel still grants
			// the base coins.
			m_BtnClose.onClick.AddListener(OnClickClaim);
			m_BtnClaim.onClick.AddListener(OnClickClaim);
			m_BtnDouble.onClick.AddListener(OnClickDouble);
		}

		protected override void OnPanelOpen(params object[] args)
		{
			base.OnPanelOpen(args);

			// Reset here because the panel instance is reused between openings.
			m_Rewarded = false;
			m_RewardNum = 0;
			m_RewardCash = 0;

			OpenDependPanel<EngineUI>(EngineUI.MaskPanel);

			// 获取传来的RewardData
			if (args != null && args.Length > 0)
			{
				// args[0] can be any object whose text is an integer; int.Parse throws on anything
				// else.
				m_RewardNum = int.Parse(args[0].ToString());
				if (args.Length > 1)
				{
					// The optional second argument is the cash amount, only displayed.
					m_RewardCash = float.Parse(args[1].ToString());
				}
				m_ObjReward.SetActive(m_RewardNum > 0);
				m_ObjRewardCash.SetActive(m_RewardCash > 0);
			}

			// Small rewards get a larger multiplier. 150 coins with no cash gives 3, so an ad
			// claim adds 450; 500 coins, or cash above 0.1, gives 2.
			m_RewardRate = m_RewardNum <= 200 && m_RewardCash <= 0.1f ? 3 : 2;
			m_TxtDouble.text = string.Format("x{0}", m_RewardRate);
			if (!GameExtensions.IsRewardReady(AdPosConfig.LackOfMoneyReward.ToString()))
			{
				m_BtnDouble.gameObject.SetActive(false);
			}

			m_TxtReward.text = string.Format("+{0} Coins", m_RewardNum);
			m_TxtRewardCash.text = string.Format("+{0} Dollar", m_RewardCash);
		}

		protected override void OnPanelHideComplete()
		{
			base.OnPanelHideComplete();

			CloseSelfPanel();
		}

		public override BackKeyCodeResult OnBackKeyDown()
		{
			OnClickClaim();
			return BackKeyCodeResult.PROCESS_AND_BLOCK;
		}
		#endregion

		#region OnClick
		/// <summary>
		/// 关闭面板
		/// </summary>
		private void OnClickClose()
		{
			AudioMgr.S.PlaySound(SoundButton.defaultClickSound);
			HideSelfWithAnim();
		}

		/// <summary>
		/// 领取
		/// </summary>
		private void OnClickClaim()
		{
			GetReward();
		}

		/// <summary>
		/// 双倍领取
		/// </summary>
		private void OnClickDouble()
		{
			AdDisplayer.Builder()
				.SetOnAdShowResultCallback(OnAdFinishedEvent)
				.SetForceShow(true)
				.SetPlacementID(AdPosConfig.LackOfMoneyReward.ToString())
				.Show("RewardPanel");
		}

		#endregion

		#region Event
		private void OnAdFinishedEvent(bool isShowSuccess, bool isRewardSuccess, string rewardID)
		{
			// Both flags must be true; a skipped or failed ad leaves the panel open with nothing
			// credited.
			if (isShowSuccess && isRewardSuccess)
			{
				GetReward(m_RewardRate);
			}
		}
		#endregion

		#region Reward
		/// <summary>
		/// 领取奖励
		/// </summary>
		/// <param name="rate"></param>
		private void GetReward(int rate = 1)
		{
			if (m_Rewarded)
			{
				return;
			}
			m_Rewarded = true;

			AudioMgr.S.PlaySound("Effect_Levelup");
			// rate is 1 for the plain claim and m_RewardRate after a completed ad; only coins are
			// credited.
			PlayerInfoMgr.AddCoins(rate * m_RewardNum);
			EventSystem.S.Send(EventID.OnTopInfoUpdate);

			OnClickClose();
		}
		#endregion
	}
}
