// Stand-in for UnityEngine.Sprite (Unity engine): a named placeholder, no image; keeps a size.
namespace UnityEngine
{
	public class Sprite : Object
	{
		public Rect rect { get; set; }
	}
}
