// Stand-in for UnityEngine.ScriptableObject (Unity engine): base of data assets.
namespace UnityEngine
{
	public class ScriptableObject : Object
	{
	}
}
