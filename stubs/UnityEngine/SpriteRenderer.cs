// Stand-in for UnityEngine.SpriteRenderer (Unity engine): a Renderer that draws nothing.
namespace UnityEngine
{
	public class SpriteRenderer : Renderer
	{
	}
}
