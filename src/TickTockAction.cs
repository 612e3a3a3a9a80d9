/*
 * On each callback of the timer registered in Start, steps the object by fixed amounts.
 * m_TransLate is added to world position, m_Rotation to local Euler angles and m_Scale to local
 * scale, so changes build up with no limit. The timer is cancelled in OnDestroy, and disabling the
 * object alone does not stop it.
 */
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
    public class TickTockAction : MonoBehaviour
    {
        #region Interface member var
        [SerializeField] private Vector3 m_TransLate;

        [SerializeField] private Vector3 m_Rotation;

        [SerializeField] private Vector3 m_Scale;
        [SerializeField] private Transform m_MotionRoot;
        #endregion

        int m_TimerID = -1;

        #region Mono interface
        void Start()
        {
            m_TimerID = TMonoSingleton<Timer>.S.Post2Really(OnTickTock, 1.0f, -1);
        }
        #endregion

        private void OnTickTock(int v)
        {
            // A zero vector skips its whole block. Otherwise each nonzero component is applied as
            // its own step, which gives the same result as adding the whole vector.
            if (m_TransLate != Vector3.zero)
            {
                if (m_TransLate.x != 0)
                    transform.position += new Vector3(m_TransLate.x, 0, 0);
                if (m_TransLate.y != 0)
                    transform.position += new Vector3(0, m_TransLate.y, 0);
                if (m_TransLate.z != 0)
                    transform.position += new Vector3(0, 0, m_TransLate.z);
            }

            if (m_Rotation != Vector3.zero)
            {
                if (m_Rotation.x != 0)
                    transform.localEulerAngles += new Vector3(m_Rotation.x, 0, 0);
                if (m_Rotation.y != 0)
                    transform.localEulerAngles += new Vector3(0, m_Rotation.y, 0);
                if (m_Rotation.z != 0)
                    transform.localEulerAngles += new Vector3(0, 0, m_Rotation.z);
            }

            if (m_Scale != Vector3.zero)
            {
                if (m_Scale.x != 0)
                    transform.localScale += new Vector3(m_Scale.x, 0, 0);
                if (m_Scale.y != 0)
                    transform.localScale += new Vector3(0, m_Scale.y, 0);
                if (m_Scale.z != 0)
                    transform.localScale += new Vector3(0, 0, m_Scale.z);
            }
        }
        private void OnDestroy()
        {
            // -1 marks no timer, so the cancel runs only if Start registered one.
            if (m_TimerID != -1)
            {
                TMonoSingleton<Timer>.S.Cancel(m_TimerID);
                m_TimerID = -1;
            }
        }

    }

}
