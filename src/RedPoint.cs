/*
 * Badge that shows or hides an image based on a check supplied by the caller. StartChecker
 * converts two event keys to int ids and runs the check once right away. It registers the same
 * callback for both ids, so the check runs again whenever either event is sent. Calling
 * StartChecker again first unregisters the previous ids, and destroying the object unregisters
 * them as well.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using Ixberex;

namespace SydaTia.Game
{
    public class RedPoint : MonoBehaviour
    {
        /// <summary>
        /// Returns whether the badge should be shown.
        /// </summary>
        public delegate bool RedPointChecker();
        

        [SerializeField]
        private Image m_RedPoint;

        [SerializeField]
        private Text m_TxtCount;

        private int m_EnableEventID;
        private int m_DisableEventID;

        private RedPointChecker m_Checker;

        #region public method

        public void StartChecker<T>(T enableEvent, T disableEvent,RedPointChecker checker) where T : IConvertible
        {
            UnRegisterEvent();

            if (m_RedPoint == null)
            {
                m_RedPoint = GetComponent<Image>();
            }
            
            // T is IConvertible so enum keys can be passed. ToInt32 with a null provider turns
            // them into the int ids EventSystem uses.
            m_EnableEventID = enableEvent.ToInt32(null);
            m_DisableEventID = disableEvent.ToInt32(null);

            m_Checker = checker;

            // Runs the check immediately so the badge is correct before any event arrives.
            UpdateUI();

            TSingleton<EventSystem>.S.Register(m_EnableEventID, OnEventCallback);
            TSingleton<EventSystem>.S.Register(m_DisableEventID, OnEventCallback);
        }
        #endregion

        #region private method

        protected void OnDestroy()
        {
            UnRegisterEvent();
        }

        private void UnRegisterEvent()
        {
            // Ids of zero and above are unregistered; an enum's first member is often 0.
            if (m_EnableEventID >= 0)
            {
                TSingleton<EventSystem>.S.UnRegister(m_EnableEventID,OnEventCallback);
            }
            if (m_DisableEventID >= 0)
            {
                TSingleton<EventSystem>.S.UnRegister(m_DisableEventID, OnEventCallback);
            }
        }

        private void UpdateUI()
        {
            // With no checker, the badge is hidden.
            if (m_Checker == null)
            {
                m_RedPoint.gameObject.SetActive(false);
                return;
            }

            m_RedPoint.gameObject.SetActive(m_Checker());
        }

        #endregion

        private void OnEventCallback(int key, params object[] args)
        {
            UpdateUI();
        }
    }
}
