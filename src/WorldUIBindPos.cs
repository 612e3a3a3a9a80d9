using UnityEngine;

namespace SydaTia.Game
{
	/// <summary>
	/// Keeps a world-UI element at a world position each frame.
	/// </summary>
	public class WorldUIBindPos : MonoBehaviour
	{
		private Vector3 m_FollowPosition;
		private bool m_IsFollowing;

		public Vector3 followPosition
		{
			get { return m_FollowPosition; }
			set
			{
				m_FollowPosition = value;
				m_IsFollowing = true;
				transform.position = value;
			}
		}

		// LateUpdate, not Awake: subclasses declare their own private Awake.
		private void LateUpdate()
		{
			if (m_IsFollowing) transform.position = m_FollowPosition;
		}
	}
}
