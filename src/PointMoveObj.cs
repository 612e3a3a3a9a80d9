/*
 * On Start, tweens the local position to m_TargetPoint over m_Duration, either once or, when
 * looping is set, back and forth forever at constant speed.
 */
using UnityEngine;
using DG.Tweening;

namespace SydaTia.Game
{
    public class PointMoveObj : MonoBehaviour
    {

        [SerializeField] private Vector3 m_TargetPoint;

        [SerializeField] bool m_IsLoopAndYoyo = false;

        [SerializeField] private float m_Duration;

        private Vector3 m_OriginPoint;

        #region Mono interface
        private void Awake()
        {
            m_OriginPoint = transform.position;
        }

        private void Start()
        {
            if (m_IsLoopAndYoyo)
            {
                // A loop count of -1 repeats endlessly, and Yoyo reverses the direction on each
                // loop.
                transform.DOLocalMove(m_TargetPoint, m_Duration, false).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear);
            }
            else
                transform.DOLocalMove(m_TargetPoint, m_Duration, false);
        }
        #endregion

    }
}
