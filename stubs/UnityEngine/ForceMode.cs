// Stand-in for UnityEngine.ForceMode (Unity engine).
namespace UnityEngine
{
	public enum ForceMode
	{
		Force = 0,
		Impulse = 1,
	}
}
