/*
 * Offers to continue a level through a rewarded ad, or to give it up. The close button appears
 * only one second after opening. Closing reports the level as not completed and may play an
 * interstitial, while a completed ad sends OnBulletSupply instead. Both paths hide through
 * CloseSelf, and OnPanelHideComplete releases the panel.
 */
using Ixberex;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
	public class SkipPanel : AbstractAnimPanel
	{
		#region MonoBehaviour
		#endregion

		#region AbstractPanel
		[SerializeField]
		private Button m_BtnClose;
		[SerializeField]
		private Button m_BtnContinue;

		protected override void OnUIInit()
		{
			base.OnUIInit();

			m_BtnClose.onClick.AddListener(OnClickClose);
			m_BtnContinue.onClick.AddListener(OnClickContinue);

		}

		protected override void OnPanelOpen(params object[] args)
		{
			base.OnPanelOpen(args);
			// Hidden on each open and shown again by the delayed callback one second later.
			m_BtnClose.gameObject.SetActive(false);
			OpenDependPanel<EngineUI>(EngineUI.MaskPanel);
			GameExtensions.CallWithDelay(this, () =>
			{
				m_BtnClose.gameObject.SetActive(true);
			}, 1f);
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

		#region OnClick
		private void CloseSelf()
        {
			AudioMgr.S.PlaySound(SoundButton.defaultClickSound);
			HideSelfWithAnim();
		}

		private void OnClickClose()
		{
			// false is sent with OnLevelComplete before any ad is played.
			EventSystem.S.Send(EventID.OnLevelComplete, false);
			// Players with any played days always get the interstitial. A player with none gets it
			// only when RandomHelper.Range(0, 5) returns above 0.
			if (DataClassHandler<GameData>.data.playedDays > 0 || RandomHelper.Range(0, 5) > 0)
			{
				GameplayMgr.S.PlayMainInter(AdPosConfig.RetryLevel_Inter.ToString());
			}
			CloseSelf();
		}

		private void OnClickContinue()
		{
			AdDisplayer.Builder()
				.SetOnAdShowResultCallback(OnAdFinishedEventContinue)
				.SetForceShow(true)
				.SetPlacementID(AdPosConfig.LevelReward.ToString())
				.Show("ContinueLevel");
		}

		private void OnAdFinishedEventContinue(bool isShowSuccess, bool isRewardSuccess, string rewardID)
		{
			// A skipped or failed ad leaves the panel open and supplies nothing.
			if (isShowSuccess && isRewardSuccess)
			{
				EventSystem.S.Send(EventID.OnBulletSupply);
				CloseSelf();
			}
		}
		#endregion
	}
}
