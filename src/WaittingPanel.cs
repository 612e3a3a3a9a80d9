/*
 * Loading panel whose only behaviour is an image spinning forever; open, close and the close
 * handler add nothing beyond the base class.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Ixberex;

namespace SydaTia.Game
{
    public class WaittingPanel : AbstractPanel
    {
        [SerializeField]
        private Image m_ImgLoading;

        protected override void OnUIInit()
        {
            base.OnUIInit();
            // One full turn every 5 seconds; FastBeyond360 allows the whole 360 degrees and -1
            // loops repeat without end.
            m_ImgLoading.transform.DOLocalRotate(new Vector3(0f, 0f, 360f), 5f, RotateMode.FastBeyond360)
                .SetLoops(-1);
        }

        protected override void OnOpen()
        {
            base.OnOpen();
        }

        protected override void OnClose()
        {
            base.OnClose();
        }
        private void OnClickClose()
        {
        }
    }
}
