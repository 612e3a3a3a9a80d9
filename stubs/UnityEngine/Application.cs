// Stand-in for UnityEngine.Application (Unity engine): data folder set by the host, no network.
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		public static int targetFrameRate { get; set; } = -1;
		public static NetworkReachability internetReachability => NetworkReachability.NotReachable;
		public static string persistentDataPath { get; set; } = Path.Combine(Path.GetTempPath(), "UnityStandIn");
	}
}
