// Stand-in for the engine's collider base: enabled, trigger flag and world bounds.
namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		[System.NonSerialized] internal int id = ++count;
		static int count;

		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

		internal Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parentT)
				{
					Rigidbody r = t.go.GetComponent<Rigidbody>();
					if (r != null) return r;
				}
				return null;
			}
		}
	}
}
