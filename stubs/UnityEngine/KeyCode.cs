// Stand-in for UnityEngine.KeyCode (Unity engine): the keys the game and the host use, Unity's values.
namespace UnityEngine
{
	public enum KeyCode
	{
		Escape = 27,
		R = 114,
	}
}
