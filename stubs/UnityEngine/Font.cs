// Stand-in for UnityEngine.Font (Unity engine): a named placeholder with its line height.
namespace UnityEngine
{
	public class Font : Object
	{
		public bool dynamic { get; set; } = true;
		public int lineHeight { get; set; } = 32;
	}
}
