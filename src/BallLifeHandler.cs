/*
 * Shows a row of life icons that pops in and shrinks away with DOTween scale tweens; Show turns on
 * the first count icons, Hide shrinks the row at once or animated.
 */
using DG.Tweening;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using Ixberex;

namespace SydaTia.Game
{
    public class BallLifeHandler : WorldUIBindPos
    {
        [SerializeField]
        private List<GameObject> m_ObjLifes;

        private void Awake()
        {
            // Starts at zero scale so the first Show grows it into view.
            transform.localScale = Vector3.zero;
        }

        public void Show(int count)
        {
            for (int i = 0; i < m_ObjLifes.Count; i++)
            {
                // Example: count 2 with four icons shows icons 0 and 1 and hides 2 and 3; a count
                // above the list size shows them all.
                if (i < count) m_ObjLifes[i].SetActive(true);
                else m_ObjLifes[i].SetActive(false);
            }

            transform.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutBack);
        }

        public void Hide(bool instance = false)
        {
            if (instance)
            {
                // Stops a Show still growing it, so it stays hidden.
                transform.DOKill();
                transform.localScale = Vector3.zero;
            }
            else
            {
                transform.DOScale(Vector3.zero, 0.3f).SetEase(Ease.InBack);
            }
        }
    }
}
