// Stand-in for UnityEngine.PlayMode (Unity engine).
namespace UnityEngine
{
	public enum PlayMode
	{
		StopSameLayer = 0,
		StopAll = 4,
	}
}
