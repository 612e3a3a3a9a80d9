// Stand-in for UnityEngine.RigidbodyConstraints (Unity engine): Unity's flag values.
using System;

namespace UnityEngine
{
	[Flags]
	public enum RigidbodyConstraints
	{
		FreezeRotationX = 16,
		FreezeRotationZ = 64,
	}
}
