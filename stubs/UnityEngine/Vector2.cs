// Stand-in for UnityEngine.Vector2 (Unity engine): plain 2D vector.
namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
	}
}
