/*
 * Runs the top bar: level and coin labels, a slide-out settings group with sound and vibration
 * toggles, and buttons for shop, share, no-ads purchase and restore. OnUIInit wires the controls
 * once and leaves the group hidden; OnPanelOpen subscribes to level and coin events and syncs the
 * toggles from saved state. The m_ShowGroup flag tracks whether the group is out, and each
 * settings click flips it and tweens the group vertically.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Ixberex;

namespace SydaTia.Game
{
	public class TopPanel : AbstractAnimPanel
	{
        [SerializeField]
        private Button m_BtnSkin;
        [SerializeField]
        private Button m_BtnSetting;
        [SerializeField]
        private Transform m_TrsSettingGroup;
        [SerializeField]
        private Button m_BtnNoAds;
        [SerializeField]
        private Button m_BtnRestore;
        [SerializeField]
        private Button m_BtnShare;
        [SerializeField]
        private Toggle m_ToggleSound;
        [SerializeField]
        private Toggle m_ToggleVibrate;
        [SerializeField]
        private Text m_TxtLevel;
        [SerializeField]
        private Text m_TxtCoins;

        private bool m_ShowGroup = false;
        /// <summary>
        /// Group Y when shown; the hidden Y is this plus m_GroupDis, 60 + 300 = 360.
        /// </summary>
        private float m_InitGroupPosY = 60f;
        private float m_GroupDis = 300f;

        protected override void OnUIInit()
        {
            m_BtnShare.onClick.AddListener(OnClickShare);
            m_BtnNoAds.onClick.AddListener(OnClickPurchase);
            m_BtnRestore.onClick.AddListener(OnClickRestore);
            m_BtnSkin.onClick.AddListener(OnClickSkin);

            m_BtnSetting.onClick.AddListener(OnClickSetting);
            m_ToggleSound.onValueChanged.AddListener(OnToggleSound);
            m_ToggleVibrate.onValueChanged.AddListener(OnToggleVibrate);

            // Set true so the following OnClickSetting takes the hide branch and the group starts
            // by tweening to its hidden Y.
            m_ShowGroup = true;
            OnClickSetting();
        }

        protected override void OnPanelOpen(params object[] param)
        {
            RegisterEvent<EventID>(EventID.OnLevelStart, OnLevelStart);
            RegisterEvent<EventID>(EventID.OnLevelEnter, OnLevelEnter);
            RegisterEvent<EventID>(EventID.OnCoinsAdd, UpdateCoins);

            // The restore and no-ads buttons start hidden each time the panel opens.
            m_BtnRestore.gameObject.SetActive(false);
            m_BtnNoAds.gameObject.SetActive(false);

            // Shows only the sound flag, though OnToggleSound writes both music and sound.
            m_ToggleSound.isOn = TMonoSingleton<AudioMgr>.S.isSoundEnable;
            // Vibration counts as on (default 1) until BUZZ_STATE has been stored;
            // OnToggleVibrate writes the same key.
            m_ToggleVibrate.isOn = PlayerPrefs.GetInt(Define.BUZZ_STATE, 1) > 0;

            // UpdateCoins ignores its arguments and reads the current coin total from game data,
            // so any key works here.
            UpdateCoins(0);
        }

        private void Update()
        {
            // While the no-ads button is showing, it is hidden as soon as no-ads mode turns on,
            // checked every frame.
            if (m_BtnNoAds != null && m_BtnNoAds.gameObject.activeSelf)
            {
                if (TSingleton<AdsMgr>.S.isNoAdsMode)
                {
                    m_BtnNoAds.gameObject.SetActive(false);
                }
            }
        }

        private void UpdateCoins(int key, params object[] param)
        {
            m_TxtCoins.text = DataClassHandler<GameData>.data.GetCoins().ToString();
        }

        protected override void OnClose()
        {
            base.OnClose();
        }

        private void OnClickSetting()
        {
            if (!m_ShowGroup)
            {
                // Killing the running tween lets a quick second click reverse the slide from
                // wherever the group is.
                m_TrsSettingGroup.DOKill();
                m_TrsSettingGroup.DOLocalMoveY(m_InitGroupPosY, 0.4f).SetEase(Ease.OutBack);
                m_ShowGroup = true;
            }
            else
            {
                m_TrsSettingGroup.DOKill();
                m_TrsSettingGroup.DOLocalMoveY(m_InitGroupPosY + m_GroupDis, 0.4f).SetEase(Ease.InBack);
                m_ShowGroup = false;
            }
        }

        private void OnClickSkin()
        {
            TMonoSingleton<AudioMgr>.S.PlaySound(SoundButton.defaultClickSound);
            TMonoSingleton<UIMgr>.S.OpenTopPanel(UIID.ShopPanel, null);
        }

        private void OnClickShare()
        {
            TMonoSingleton<AudioMgr>.S.PlaySound(SoundButton.defaultClickSound);
            GameExtensions.ShareGame();
        }

        private void OnClickPurchase()
        {
            TMonoSingleton<AudioMgr>.S.PlaySound(SoundButton.defaultClickSound);
            // Buys the purchase entry keyed "p1"; if the table has none, the click only plays the
            // sound.
            TDPurchase purchase = TDPurchaseTable.GetData("p1");
            if (purchase != null)
            {
                TMonoSingleton<PurchaseMgr>.S.DoPurchase(purchase);
            }
        }

        private void OnClickRestore()
        {
            TMonoSingleton<AudioMgr>.S.PlaySound(SoundButton.defaultClickSound);
            TMonoSingleton<PurchaseMgr>.S.subscriber.RestoreTransactions();
        }

        private void OnToggleSound(bool isOn)
        {
            TMonoSingleton<AudioMgr>.S.PlaySound(SoundButton.defaultClickSound);

            // One toggle drives both music and sound effects.
            TMonoSingleton<AudioMgr>.S.isMusicEnable = isOn;
            TMonoSingleton<AudioMgr>.S.isSoundEnable = isOn;
        }

        private void OnToggleVibrate(bool isOn)
        {
            TMonoSingleton<AudioMgr>.S.PlaySound(SoundButton.defaultClickSound);
            PlayerPrefs.SetInt(Define.BUZZ_STATE, isOn ? 1 : 0);
        }

        private void OnLevelEnter(int key, params object[] param)
        {
            // Entering a level slides the settings group away if it is out.
            if (m_ShowGroup) OnClickSetting();

            ShowSubElements("TopPanel_Coins");
        }

        private void OnLevelStart(int key, params object[] param)
        {
            // The first event argument is the level shown, so 5 gives Stage 5; without arguments
            // the label stays as it is.
            if (param != null && param.Length > 0)
            {
                string level = param[0].ToString();
                m_TxtLevel.text = "Stage " + level;
            }
        }
    }
}
