// Stand-in for UnityEngine.KeyCode (Unity engine): the keys the game and the host use, Unity's values.
namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0,
		Return = 13,
		Escape = 27,
		Space = 32,
		R = 114,
	}
}
