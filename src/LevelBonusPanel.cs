/*
 * End-of-level coin reward. Each open resets the reward to Define.DEFAULT_GAME_COIN and shows both
 * the base amount and the doubled amount. It also pops the reward object and opens the mask panel.
 * Claim or the back key pays the base amount. The double button plays a rewarded ad and pays twice
 * the amount only if the ad was shown and rewarded. Both paths go through GetReward, which sends a
 * passed OnLevelComplete and hides the panel.
 */
using Ixberex;
using DG.Tweening;
using SydaTia.Game;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class LevelBonusPanel : AbstractAnimPanel
    {
        [SerializeField]
        private Button m_BtnClaim;
        [SerializeField]
        private Button m_BtnDouble;
        [SerializeField]
        private Text m_TxtBtnClaim;
        [SerializeField]
        private Text m_TxtReward;
        [SerializeField]
        private Text m_TxtBtnDouble;

        [SerializeField]
        private GameObject m_ObjReward;

        /// <summary>
        /// Lets GetReward pay out at most once per open, even if claim, the back key and the ad
        /// callback all fire.
        /// </summary>
        bool m_Rewarded = false;

        private int m_RewardNum = 0;

     


        protected override void OnUIInit()
        {
            base.OnUIInit();
            
            m_BtnClaim.onClick.AddListener(OnClickClaim);
            m_BtnDouble.onClick.AddListener(OnClickDouble);
        }

        protected override void OnPanelOpen(params object[] args)
        {
            base.OnPanelOpen(args);
            
            m_Rewarded = false;
            m_RewardNum = Define.DEFAULT_GAME_COIN;
            m_TxtReward.text = string.Format("x {0}", m_RewardNum);
            // Example: with a default of 50, the reward reads "x 50" and the double button reads
            // "100".
            m_TxtBtnDouble.text = string.Format("{0}", m_RewardNum * 2);

            // Kills the old tween and resets the scale first, so a reopen starts from 1 rather
            // than from a half-finished scale.
            m_ObjReward.transform.DOKill();
            m_ObjReward.transform.localScale = Vector3.one;
            // After a 0.3 s delay, scales from 1 to 1.2 over 0.8 s with an elastic ease.
            m_ObjReward.transform.DOScale(Vector3.one * 1.2f, 0.8f).SetDelay(0.3f).SetEase(Ease.OutElastic);
            OpenDependPanel<EngineUI>(EngineUI.MaskPanel);
        }

        protected override void OnPanelHideComplete()
        {
            base.OnPanelHideComplete();
            CloseSelfPanel();
        }

        public override BackKeyCodeResult OnBackKeyDown()
        {
            OnClickClaim();

            // The back key counts as claiming the base reward and is not passed on.
            return BackKeyCodeResult.PROCESS_AND_BLOCK;
        }

        private void OnClickClose()
        {
            
            TMonoSingleton<AudioMgr>.S.PlaySound(SoundButton.defaultClickSound);
            HideSelfWithAnim();
        }

        protected override void OnClose()
        {
            base.OnClose();
        }


        private void OnClickClaim()
        {
            GetReward();
        }

        private void OnClickDouble()
        {           
            AdDisplayer.Builder()
            .SetOnAdShowResultCallback(OnAdFinishedEvent)
            .SetForceShow(true)
            .SetPlacementID(AdPosConfig.LackOfMoneyReward.ToString())
            .Show("LevelBonusPanel");
        }

        private void OnAdFinishedEvent(bool isShowSuccess, bool isRewardSuccess, string rewardID)
        {
            // A closed or skipped ad pays nothing and leaves the panel open for claiming.
            if(isShowSuccess && isRewardSuccess)
            {
                GetReward(2);
            }
            
        }

        private void GetReward(int rate = 1)
        {
            if (m_Rewarded)
            {
                return;
            }
            m_Rewarded = true;

            // rate is 1 for claim and 2 after the ad, so the payout is m_RewardNum or twice that.
            PlayerInfoMgr.AddCoins(rate * m_RewardNum);

            TSingleton<EventSystem>.S.Send(EventID.OnLevelComplete, true);

            OnClickClose();
        }
    }
}
