// Stand-in for UnityEngine.Camera (Unity engine): keeps its orthographic size; draws nothing.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float orthographicSize { get; set; } = 5f;
	}
}
