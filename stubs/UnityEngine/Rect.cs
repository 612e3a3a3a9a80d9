// Stand-in for UnityEngine.Rect (Unity engine): a sprite's rectangle.
namespace UnityEngine
{
	public struct Rect
	{
		public float width;
	}
}
