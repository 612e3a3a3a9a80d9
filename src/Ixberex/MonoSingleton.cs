using UnityEngine;

namespace Ixberex
{
	/// <summary>
	/// Non-generic base of the MonoBehaviour singletons; holds the state they share.
	/// </summary>
	public abstract class MonoSingleton : MonoBehaviour
	{
		// Set by the application manager once the app quits; singletons must not be made after it.
		public static bool isApplicationQuit { get; protected set; }
	}
}
