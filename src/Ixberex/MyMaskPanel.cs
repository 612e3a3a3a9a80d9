/*
 * Dimming backdrop. On open the image's alpha is reset to 0 and faded to 0.8 over 0.4 s. On close
 * it fades back to 0 over the same time.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace Ixberex
{
    public class MyMaskPanel : AbstractPanel
    {
        [SerializeField]
        private RawImage m_BgImage;

        protected override void OnOpen()
        {
            m_BgImage.color = new Color(m_BgImage.color.r, m_BgImage.color.g, m_BgImage.color.b, 0.0f);
            m_BgImage.DOFade(0.8F, 0.4f);
        }

        protected override void OnClose()
        {
            m_BgImage.DOFade(0.0f, 0.4f);
        }
    }
}
