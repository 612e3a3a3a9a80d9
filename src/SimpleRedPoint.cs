/*
 * Badge driven directly by a count. A count above 0 shows the dot and, when a count text is
 * assigned, shows the number too. A count of 0 or below hides both.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class SimpleRedPoint : MonoBehaviour
    {
        [SerializeField]
        private Image m_RedPoint;

        [SerializeField]
        private Text m_TxtCount;

        #region public method

        public void SetState(int count = 0)
        {
            m_RedPoint.gameObject.SetActive(count > 0);

            if (m_TxtCount != null )
            {
                m_TxtCount.gameObject.SetActive(count > 0);
                m_TxtCount.text = count.ToString();
            }
        }

        #endregion

      
    }
}
