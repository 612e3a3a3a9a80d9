/*
 * Title screen. Opening marks GameplayMgr as not playing. Start plays the click sound, marks
 * GameplayMgr as playing and opens GamingPanel through UIMgr. It then hides this panel, which
 * closes itself once the hide animation ends.
 */
using Ixberex;
using DG.Tweening;
using SydaTia.Game;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class MainPanel : AbstractAnimPanel
    {
        [SerializeField]
        private Button m_BtnStart;

        [SerializeField]
        private Image m_ImgLogo;

        /// <summary>
        /// 初始化数据
        /// </summary>
        protected override void OnUIInit()
        {
            base.OnUIInit();

            m_BtnStart.onClick.AddListener(OnClickStart);
          
        }

        protected override void OnPanelOpen(params object[] args)
        {
            base.OnPanelOpen(args);

            TMonoSingleton<GameplayMgr>.S.isPlaying = false;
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

        public void OnClickStart()
        {

            TMonoSingleton<AudioMgr>.S.PlaySound(SoundButton.defaultClickSound);

            TMonoSingleton<GameplayMgr>.S.isPlaying = true;
            // GamingPanel opens before this panel starts hiding, so the two overlap during the
            // hide animation.
            TMonoSingleton<UIMgr>.S.OpenPanel<UIID>(UIID.GamingPanel);

            OnLeaveMain();

        }

        private void OnLeaveMain()
        {
            HideSelfWithAnim();
        }
        

    }
}
