// Stand-in for UnityEngine.Camera (Unity engine): keeps its orthographic size; draws nothing.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		private static readonly List<Camera> s_Cameras = new List<Camera>();

		public float orthographicSize { get; set; } = 5f;

		// The first enabled camera on an active object (there are no tags here).
		public static Camera main => s_Cameras.Find(c => c.enabled && c.gameObject.activeInHierarchy);

		internal override void OnAttach() => s_Cameras.Add(this);
		internal override void OnDetach() => s_Cameras.Remove(this);
	}
}
