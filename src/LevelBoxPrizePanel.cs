/*
 * Reward box offering a ball skin and, for installs that GameExtensions reports as non-organic,
 * 500 coins. Opening resets the state, opens the mask panel and reads an optional skin id from the
 * arguments. It loads that skin's icon through a ResLoader allocated once in OnUIInit. The ad
 * button is enabled only when a reward ad is ready. The reward is paid only from the ad callback
 * through GetReward. Close and the back key just hide the panel, which closes itself when the hide
 * animation ends.
 */
using Ixberex;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using SydaTia.Game;


namespace SydaTia.Game
{
    public class LevelBoxPrizePanel : AbstractAnimPanel
    {
        [SerializeField]
        private Button m_BtnClose;
        [SerializeField]
        private Button m_BtnDouble;
        [SerializeField]
        private Text m_TxtReward;

        [SerializeField]
        private Image m_ImgSkin;

        [SerializeField]
        private GameObject m_ObjReward;
        [SerializeField]
        private GameObject m_ObjReward_Extra;

        private ResLoader m_Loader;

        bool m_Rewarded = false;

        private int m_RewardNum = 0;

        /// <summary>
        /// -1 means no skin; only ids above 0 show the reward object and are unlocked.
        /// </summary>
        private int m_RewardSkin = -1;

        protected override void OnUIInit()
        {
            base.OnUIInit();

            m_Loader = ResLoader.Allocate("BoxPrize");

            m_BtnClose.onClick.AddListener(OnClickClose);
            m_BtnDouble.onClick.AddListener(OnClickDouble);

        }

        protected override void OnPanelOpen(params object[] args)
        {
            base.OnPanelOpen(args);

            m_Rewarded = false;
            m_RewardNum = 0;
            m_RewardSkin = -1;

            OpenDependPanel<EngineUI>(EngineUI.MaskPanel);

            if (args != null && args.Length > 0)
            {
                // Parsed from text, so a non-numeric argument throws FormatException.
                m_RewardSkin = int.Parse(args[0].ToString());

                // The skin object shows only for positive ids. The icon lookup below still runs
                // for any id and is skipped when no table row is found.
                m_ObjReward.SetActive(m_RewardSkin > 0);

                TDBall ballSkinData = TDBallTable.GetData(m_RewardSkin);
                if (ballSkinData != null)
                {
                    Debug.Log(ballSkinData.icon);
                    // Finds the icon by name in the BallsSpritesData atlas through the loader,
                    // then sizes the image to that sprite.
                    m_ImgSkin.sprite = m_Loader.FindSprite("BallsSpritesData", ballSkinData.icon);
                    m_ImgSkin.SetNativeSize();
                }
            }

            bool isAfNonorganic = GameExtensions.IsAfNonOrganic();
            // The coin amount depends on install attribution: 500 for a non-organic install, 0
            // otherwise. The same check shows or hides the extra reward object.
            m_RewardNum = isAfNonorganic ? 500 : 0;
            
            m_ObjReward_Extra.SetActive(isAfNonorganic);
            // Example: a non-organic install reads "+500 Coins", and any other install reads "+0
            // Coins".
            m_TxtReward.text = string.Format("+{0} Coins", m_RewardNum);

            // Checked once per open. The button does not turn on if an ad becomes ready while the
            // panel is showing.
            m_BtnDouble.interactable = GameExtensions.IsRewardReady(AdPosConfig.LackOfMoneyReward.ToString());
        }

        protected override void OnPanelHideComplete()
        {
            base.OnPanelHideComplete();
            CloseSelfPanel();
        }

        public override BackKeyCodeResult OnBackKeyDown()
        {
            OnClickClose();

            return BackKeyCodeResult.PROCESS_AND_BLOCK;
        }

        /// <summary>
        /// Closing grants nothing. Coins and the skin come only through the ad path.
        /// </summary>
        private void OnClickClose()
        {
            
            TMonoSingleton<AudioMgr>.S.PlaySound(SoundButton.defaultClickSound);
            HideSelfWithAnim();
        }

        private void OnClickDouble()
        {
            AdDisplayer.Builder()
              .SetOnAdShowResultCallback(OnAdFinishedEvent)
              .SetForceShow(true)
              .SetPlacementID(AdPosConfig.LackOfMoneyReward.ToString())
              .Show("LevelBoxPrizePanel");
        }

        private void OnAdFinishedEvent(bool isShowSuccess, bool isRewardSuccess, string rewardID)
        {
            // Only a shown and rewarded ad pays out; otherwise the panel stays open.
            if (isShowSuccess && isRewardSuccess)
            {
                GetReward();
            }

        }

        /// <summary>
        /// Grants the coins plus the skin, only once per open.
        /// </summary>
        private void GetReward()
        {
            if (m_Rewarded)
            {
                return;
            }

            m_Rewarded = true;

            PlayerInfoMgr.AddCoins(m_RewardNum);

            if (m_RewardSkin > 0)
            {
                // Unlocks the hidden ball first, then makes it the current ball.
                DataClassHandler<GameData>.data.ballData.UnlockHiddenBall(m_RewardSkin);
                DataClassHandler<GameData>.data.ballData.SetBallId(m_RewardSkin);
            }

            OnClickClose();
        }
    }
}
