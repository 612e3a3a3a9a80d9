// Stand-in for UnityEngine.Collision (Unity engine): what OnCollisionEnter learns about the other side.
namespace UnityEngine
{
	public class Collision
	{
		internal Collision(GameObject other, Rigidbody body, Vector3 point, Vector3 impulse)
		{
			gameObject = other;
			rigidbody = body;
			transform = body != null ? body.transform : other.transform;
			contacts = new[] { new ContactPoint(point) };
			this.impulse = impulse;
		}

		public GameObject gameObject { get; }
		public Transform transform { get; }
		public Rigidbody rigidbody { get; }
		public ContactPoint[] contacts { get; }
		public Vector3 impulse { get; }
	}
}
