/*
 * Popup with a close button. Each open shows the payment image and hides it again after 0.5 s
 * through CallWithDelay. The close button and the back key both start the hide animation, and the
 * button also plays the click sound. The panel closes itself when hiding completes.
 */
using UnityEngine;
using Ixberex;
using UnityEngine.UI;


namespace SydaTia.Game
{
    public class RedeemCashPanel : AbstractAnimPanel
    {
        [SerializeField]
        private Button m_BtnClose;

        [SerializeField]
        private Image m_Paypal;

        /// <summary>
        /// 初始化数据
        /// </summary>
        protected override void OnUIInit()
        {
            base.OnUIInit();
            m_BtnClose.onClick.AddListener(OnClickClose);
        }

        /// <summary>
        /// 打开面板时候调用
        /// </summary>
        protected override void OnOpen()
        {
            base.OnOpen();
            m_Paypal.gameObject.SetActive(true);
            this.CallWithDelay(() => {
                HidePay();
            }, 0.5f);
        }

        private void HidePay()
        {
            m_Paypal.gameObject.SetActive(false);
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

        private void OnClickClose()
        {
            TMonoSingleton<AudioMgr>.S.PlaySound(SoundButton.defaultClickSound);
            HideSelfWithAnim();
        }

        public override BackKeyCodeResult OnBackKeyDown()
        {
            HideSelfWithAnim();
            // The back key is consumed here and not passed to panels below.
            return BackKeyCodeResult.PROCESS_AND_BLOCK;
        }
    }
}
