/*
 * Same claim flow as the reward panel, but with no close button and its own ad location label. It
 * shows the coins and optional cash passed on open, credits the coins once through GetReward, and
 * hides. Claim and back key pay at rate 1; the ad button pays m_RewardRate only after a fully
 * rewarded view. m_Rewarded is reset on each open and stops a second payout.
 */
using Ixberex;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
	/// <summary>
	/// 奖励面板
	/// </summary>
	public class WheelRewardPanel : AbstractAnimPanel
	{
		#region MonoBehaviour
		#endregion

		#region AbstractPanel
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
		/// Guards GetReward against paying twice in one opening, for example a claim pressed while
		/// an ad callback is pending.
		/// </summary>
		private bool m_Rewarded;
		private int m_RewardNum;
		private float m_RewardCash;
		private int m_RewardRate = 2;

		protected override void OnUIInit()
		{
			base.OnUIInit();

			m_BtnClaim.onClick.AddListener(OnClickClaim);
			m_BtnDouble.onClick.AddListener(OnClickDouble);
		}

		protected override void OnPanelOpen(params object[] args)
		{
			base.OnPanelOpen(args);

			// Reset on each open because the instance is reused.
			m_Rewarded = false;
			m_RewardNum = 0;
			m_RewardCash = 0;

			OpenDependPanel<EngineUI>(EngineUI.MaskPanel);

			// 获取传来的RewardData
			if (args != null && args.Length > 0)
			{
				// int.Parse reads the argument's text, so a non-integer throws.
				m_RewardNum = int.Parse(args[0].ToString());
				if(args.Length > 1)
                {
					m_RewardCash = float.Parse(args[1].ToString());
				}
				m_ObjReward.SetActive(m_RewardNum > 0);
				// The cash row shows only for a positive amount; the cash is displayed but never
				// credited.
				m_ObjRewardCash.SetActive(m_RewardCash > 0);
			}

			m_RewardRate = m_RewardNum <= 200 && m_RewardCash <= 0.1f ? 2 : 2;
			// The button label reads "x2" for a rate of 2.
			m_TxtDouble.text = string.Format("x{0}", m_RewardRate);
			// Readiness is checked on the LackOfMoneyReward placement, the same one OnClickDouble
			// shows.
			if (!GameExtensions.IsRewardReady(AdPosConfig.LackOfMoneyReward.ToString()))
			{
				m_BtnDouble.gameObject.SetActive(false);
			}

			m_TxtReward.text = string.Format("+ {0} Coins", m_RewardNum);
			m_TxtRewardCash.text = string.Format("+ ${0}", m_RewardCash);
		}
		#endregion

		#region OnClick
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
				.Show("WheelRewardPanel");
		}
		#endregion

		#region Event
		private void OnAdFinishedEvent(bool isShowSuccess, bool isRewardSuccess, string rewardID)
		{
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
			// With 120 coins, a claim after a rewarded ad at rate 2 adds 240; a plain claim adds
			// 120.
			PlayerInfoMgr.AddCoins(rate * m_RewardNum);
			EventSystem.S.Send(EventID.OnTopInfoUpdate);

			OnClickClose();
		}
        #endregion

        private void OnClickClose()
        {
			AudioMgr.S.PlaySound(SoundButton.defaultClickSound);
			HideSelfWithAnim();
        }

        public override BackKeyCodeResult OnBackKeyDown()
        {
			// The back key claims at rate 1 instead of closing without a reward.
			OnClickClaim();
			return BackKeyCodeResult.PROCESS_AND_BLOCK;
        }

        protected override void OnPanelHideComplete()
		{
			base.OnPanelHideComplete();

			CloseSelfPanel();
		}
	}
}
