// Stand-in for UnityEngine.SleepTimeout (Unity engine): constants for Screen.sleepTimeout.
namespace UnityEngine
{
	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}
}
