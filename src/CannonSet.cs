/*
 * Declares an empty component with no fields or behaviour of its own.
 */
using Ixberex;
using UnityEngine;

namespace SydaTia.Game
{
	public class CannonSet : MonoBehaviour
	{

	}
}
