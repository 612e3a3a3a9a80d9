/*
 * Full-screen fade used around loading. Opening snaps the mask to clear and fades it to opaque
 * over a duration taken from the first argument, or 1 s by default. CloseSelf fades it back to
 * clear over the given time and only then starts the hide animation. The panel closes itself once
 * the hide completes.
 */
using Ixberex;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class LoadingPanel : AbstractAnimPanel
    {
        [SerializeField]
        private Image m_ImgMask;

        /// <summary>
        /// 初始化数据
        /// </summary>
        protected override void OnUIInit()
        {
            base.OnUIInit();           
        }

        /// <summary>
        /// 打开面板时候调用
        /// </summary>
        /// <param name="args"></param>
        protected override void OnPanelOpen(params object[] args)
        {
            base.OnPanelOpen(args);

            // Stops a fade left from an earlier open or CloseSelf without completing it, so that
            // fade's callback cannot hide this new showing.
            m_ImgMask.DOKill();
            m_ImgMask.color = Color.clear;
            float duration = 1f;

            if(args != null && args.Length > 0)
            {
                // Parsed from text, so "0.5" gives a half-second fade and a non-numeric value
                // throws.
                duration = float.Parse(args[0].ToString());
            }
            m_ImgMask.DOFade(1, duration);
        }

        public void CloseSelf(float duration)
        {
            m_ImgMask.DOKill();
            m_ImgMask.DOFade(0f, duration).OnComplete(() =>
            {
                HideSelfWithAnim();
            });
        }

        protected override void OnPanelShowComplete()
        {
            base.OnPanelShowComplete();
        }

        protected override void OnPanelHideComplete()
        {
            base.OnPanelHideComplete();
            CloseSelfPanel();
        }
    }
}
