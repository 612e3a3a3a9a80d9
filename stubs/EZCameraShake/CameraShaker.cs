// Stand-in for EZ Camera Shake's CameraShaker (EZCameraShake): moves its camera by the sum of its shakes each frame.
namespace EZCameraShake
{
	using System.Collections.Generic;
	using UnityEngine;

	public class CameraShaker : MonoBehaviour
	{
		public static CameraShaker Instance;

		// The rotation influence a new shake starts with.
		public Vector3 DefaultRotInfluence = new Vector3(1f, 1f, 1f);

		private readonly List<CameraShakeInstance> m_Shakes = new List<CameraShakeInstance>();
		private Vector3 m_RestPosition;
		private Vector3 m_RestRotation;
		private bool m_Moved;
		private int m_Count;

		private void Awake()
		{
			Instance = this;
			m_RestPosition = transform.localPosition;
			m_RestRotation = transform.localEulerAngles;
		}

		/// <summary>
		/// A shake that fades in and lasts until it is faded out.
		/// </summary>
		public CameraShakeInstance StartShake(float magnitude, float roughness, float fadeInTime)
		{
			return Add(new CameraShakeInstance(magnitude, roughness, fadeInTime, 0f, true, m_Count * 13f));
		}

		/// <summary>
		/// A shake that fades in, then out at once, and is then removed.
		/// </summary>
		public CameraShakeInstance ShakeOnce(float magnitude, float roughness, float fadeInTime, float fadeOutTime)
		{
			return Add(new CameraShakeInstance(magnitude, roughness, fadeInTime, fadeOutTime, false, m_Count * 13f));
		}

		private CameraShakeInstance Add(CameraShakeInstance shake)
		{
			m_Count++;
			shake.RotationInfluence = DefaultRotInfluence;
			m_Shakes.Add(shake);
			return shake;
		}

		private void LateUpdate()
		{
			// Nothing to do once the camera is back at rest with no shakes.
			if (m_Shakes.Count == 0 && !m_Moved)
			{
				return;
			}
			Vector3 position = Vector3.zero;
			Vector3 rotation = Vector3.zero;
			foreach (CameraShakeInstance shake in m_Shakes.ToArray())
			{
				Vector3 amount = shake.UpdateShake(Time.deltaTime);
				position += Scale(amount, shake.PositionInfluence);
				rotation += Scale(amount, shake.RotationInfluence);
				if (shake.IsInactive && shake.DeleteOnInactive)
				{
					m_Shakes.Remove(shake);
				}
			}
			transform.localPosition = m_RestPosition + position;
			transform.localEulerAngles = m_RestRotation + rotation;
			m_Moved = m_Shakes.Count > 0;
		}

		private static Vector3 Scale(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
		}
	}
}
