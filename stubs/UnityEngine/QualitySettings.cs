// Stand-in for UnityEngine.QualitySettings (Unity engine): kept values only.
namespace UnityEngine
{
	public static class QualitySettings
	{
		public static int vSyncCount { get; set; }
	}
}
