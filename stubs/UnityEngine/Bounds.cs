// stand-in for the engine's axis-aligned box
namespace UnityEngine
{
	/// <summary>
	/// Axis-aligned box kept as a centre and half-size, from which min, max and size are derived.
	/// </summary>
	public struct Bounds
	{
		Vector3 c, e;

		public Bounds(Vector3 center, Vector3 size) { c = center; e = size * 0.5f; }

		public Vector3 center { get { return c; } }
		public Vector3 size { get { return e * 2f; } }
		public Vector3 extents { get { return e; } }
		public Vector3 min { get { return c - e; } }
		public Vector3 max { get { return c + e; } }

		public bool Contains(Vector3 p)
		{
			Vector3 a = min, b = max;
			return p.x >= a.x && p.x <= b.x && p.y >= a.y && p.y <= b.y && p.z >= a.z && p.z <= b.z;
		}

		public bool Intersects(Bounds o)
		{
			Vector3 a = min, b = max, oa = o.min, ob = o.max;
			return a.x <= ob.x && b.x >= oa.x && a.y <= ob.y && b.y >= oa.y && a.z <= ob.z && b.z >= oa.z;
		}

		public void Encapsulate(Bounds o)
		{
			Vector3 a = min, b = max, oa = o.min, ob = o.max;
			Vector3 lo = new Vector3(Mathf.Min(a.x, oa.x), Mathf.Min(a.y, oa.y), Mathf.Min(a.z, oa.z));
			Vector3 hi = new Vector3(Mathf.Max(b.x, ob.x), Mathf.Max(b.y, ob.y), Mathf.Max(b.z, ob.z));
			c = (lo + hi) * 0.5f;
			e = (hi - lo) * 0.5f;
		}
	}
}
