// Stand-in for UnityEngine.TrailRenderer (Unity engine): a Renderer that draws nothing.
namespace UnityEngine
{
	public class TrailRenderer : Renderer
	{
	}
}
