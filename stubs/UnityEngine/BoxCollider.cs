// Stand-in for UnityEngine.BoxCollider (Unity engine): a box, tested as its world axis-aligned bounds.
namespace UnityEngine
{
	public class BoxCollider : Collider
	{
		public Vector3 size { get; set; } = Vector3.one;

		// The box of lossy-scaled size, turned by the world rotation, enclosed in world axes.
		internal override void GetBounds(out Vector3 worldCenter, out Vector3 extents)
		{
			worldCenter = transform.position;
			Vector3 e = Vector3.Scale(transform.lossyScale, size) * 0.5f;
			Quaternion q = transform.rotation;
			Vector3 ax = q * new Vector3(e.x, 0, 0), ay = q * new Vector3(0, e.y, 0), az = q * new Vector3(0, 0, e.z);
			extents = new Vector3(Abs(ax.x) + Abs(ay.x) + Abs(az.x), Abs(ax.y) + Abs(ay.y) + Abs(az.y), Abs(ax.z) + Abs(ay.z) + Abs(az.z));
		}

		private static float Abs(float f) => f < 0 ? -f : f;
	}
}
