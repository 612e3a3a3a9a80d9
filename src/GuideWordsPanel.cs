/*
 * Steps through a list of guide pages, showing one at a time. The open arguments may pick the
 * starting page by index. Each click on the mask or on the current page's OK button moves to the
 * next page. A click on the last page plays the click sound and hides the panel, which closes
 * itself once hidden. Opening also stores 1 under Define.LOTTERY_GUIDE in PlayerPrefs.
 */
using Ixberex;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class GuideWordItem : MonoBehaviour
    {
        public Button buttonOk;

        public void OnShow()
        {
        }
        
    }

    public class GuideWordsPanel : AbstractAnimPanel
    {
        [SerializeField]
        private List<GuideWordItem> m_ObjGuides;

        [SerializeField]
        private Button m_BtnCloseMask;

        private int m_GuideId = 0;

        /// <summary>
        /// 初始化数据
        /// </summary>
        protected override void OnUIInit()
        {
            base.OnUIInit();

            m_GuideId = 0;

            //点击引导继续
            m_BtnCloseMask.onClick.AddListener(OnClickGuide);

        }

        protected override void OnPanelOpen(params object[] args)
        {

            if (args != null && args.Length > 0)
            {
                // args[0] is turned into text and parsed as an int, so a non-numeric value throws
                // FormatException. An index outside the list fails when ShowGuide indexes
                // m_ObjGuides.
                m_GuideId = int.Parse(args[0].ToString());
            }
            
            ShowGuide();

            PlayerPrefs.SetInt(Define.LOTTERY_GUIDE, 1);
        }

        /// <summary>
        /// 点击
        /// </summary>
        private void OnClickGuide()
        {
            // Example with three pages: ids 0 and 1 advance to the next page, and id 2 closes the
            // panel.
            if (m_GuideId < m_ObjGuides.Count - 1)
            {
                m_GuideId++;
                ShowGuide();
            }
               
            else
                OnClickClose();
        }

        /// <summary>
        /// 点击关闭引导
        /// </summary>
        private void OnClickClose()
        {
            TMonoSingleton<AudioMgr>.S.PlaySound(SoundButton.defaultClickSound);
            HideSelfWithAnim();
        }

        private void ShowGuide()
        {
            // Clearing the listeners first stops repeated ShowGuide calls for the same page from
            // stacking OnClickGuide on its button.
            m_ObjGuides[m_GuideId].buttonOk.onClick.RemoveAllListeners();
            m_ObjGuides[m_GuideId].buttonOk.onClick.AddListener(OnClickGuide);

            for (int i = 0; i < m_ObjGuides.Count; i++)
            {
                m_ObjGuides[i].gameObject.SetActive(i == m_GuideId);
            }
        }

        protected override void OnPanelHideComplete()
        {
            base.OnPanelHideComplete();

            CloseSelfPanel();
        }
    }
}
