// Stand-in for UnityEngine.Collider (Unity engine): a shape the plain physics step tests bodies against.
namespace UnityEngine
{
	public abstract class Collider : Component
	{
		// The Rigidbody on this object or a parent.
		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody body = t.GetComponent<Rigidbody>();
					if (body != null)
					{
						return body;
					}
				}
				return null;
			}
		}

		// World axis-aligned bounds: centre and half size.
		internal abstract void GetBounds(out Vector3 center, out Vector3 extents);

		internal override void OnAttach() => Physics.s_Colliders.Add(this);
		internal override void OnDetach() => Physics.s_Colliders.Remove(this);
	}
}
