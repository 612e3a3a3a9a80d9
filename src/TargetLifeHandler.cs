/*
 * Shows a target's remaining lives as an "x" count label that scales in, and returns itself to the
 * object pool when hidden, either at once or after a shrink tween.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Ixberex;

namespace SydaTia.Game
{
    public class TargetLifeHandler : WorldUIBindPos
    {
        [SerializeField]
        private Text m_TxtLifes;

        private void Awake()
        {
            transform.localScale = Vector3.zero;
        }

        public void Show(int count)
        {
            // Example: count 3 shows x3.
            m_TxtLifes.text = string.Format("x{0}", count);

            // Kills a pending hide first, so its OnComplete does not recycle the label while it is
            // being shown.
            transform.DOKill();
            transform.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutBack);
        }

        public void Hide(bool instance = false)
        {
            if (instance)
            {
                // Stops a running show or hide, so it neither grows the bar nor recycles it again.
                transform.DOKill();
                transform.localScale = Vector3.zero;
                GameObjectPoolMgr.S.Recycle(gameObject);
            }
            else
            {
                transform.DOKill();
                transform.DOScale(Vector3.zero, 0.3f).SetEase(Ease.InBack).OnComplete(() => 
                {
                    GameObjectPoolMgr.S.Recycle(gameObject);
                });
            }
        }
    }
}
