/*
 * Scene component that keeps a level's ball and hole start positions, a guide wall and a fly flag
 * in serialized fields, so they are saved with the scene or prefab. UpdatePos records new
 * positions, and ResetAllPosInfo moves the scene objects named "Role" and "Ground" back to them.
 */
using Ixberex;
using UnityEngine;

namespace SydaTia.Game
{
    public class LevelMonoRecorder : MonoBehaviour
    {
        [SerializeField]
        private Vector3 m_BallPos;
        [SerializeField]
        private Vector3 m_HolePos;

        [SerializeField]
        private bool m_CanFly;

        public Vector3 ballInitPos
        {
            get
            {
                return m_BallPos;
            }
        }

        public Vector3 holeInitPos
        {
            get
            {
                return m_HolePos;
            }
        }

        [SerializeField]
        WallBase m_GuideWall;
        public WallBase guideWall
        {
            get
            {
                return m_GuideWall;
            }
        }

        /// <summary>
        /// The only recorded value with a public setter; the positions change only through
        /// UpdatePos.
        /// </summary>
        public bool canBallFly
        {
            get
            {
                return m_CanFly;
            }
            set
            {
                m_CanFly = value;
            }
        }

        public void UpdatePos(Vector3 ballPos, Vector3 holePos)
        {
            m_BallPos = ballPos;
            m_HolePos = holePos;
        }

        public void ResetAllPosInfo()
        {
            // GameObject.Find matches active objects by name only. If either object is missing or
            // inactive it returns null, and the assignment below throws.
            GameObject ball = GameObject.Find("Role");
            GameObject hole = GameObject.Find("Ground");

            ball.transform.position = m_BallPos;
            hole.transform.position = m_HolePos;
        }
    }
}
