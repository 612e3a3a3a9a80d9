/*
 * Holds inspector-tunable inner and outer radii, a centripetal strength, a gravity scale and a
 * rigidbody field.
 */
namespace SydaTia.Game
{
	using UnityEngine;
	using DG.Tweening;
	using Ixberex;

	public class CentripetalChecker : MonoBehaviour
	{
		public float fRadiusIn = 0.8f;
		public float fRadiusOut = 1.3f;
		public float fCenStrength = 30f;
		public float fGravScale = 10;

		Rigidbody m_Mover;

		void FixedUpdate()
		{
		}
	}
}
