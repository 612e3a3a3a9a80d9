// Stand-in for UnityEngine.MeshRenderer (Unity engine): a Renderer that draws nothing.
namespace UnityEngine
{
	public class MeshRenderer : Renderer
	{
	}
}
