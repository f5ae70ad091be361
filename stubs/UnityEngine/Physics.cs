// Stand-in for the engine's physics queries: rays against enabled colliders' world bounds.
namespace UnityEngine
{
	public struct RaycastHit
	{
		public Vector3 point, normal;
		public float distance;
		public Collider collider;
		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = ~(1 << 2);

		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, float.PositiveInfinity, DefaultRaycastLayers); }

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = new RaycastHit();
			hitInfo.distance = distance;
			bool found = false;
			foreach (GameObject go in Engine.objects)
			{
				if ((layerMask & (1 << go.layer)) == 0 || !go.activeInHierarchy) continue;
				foreach (Component c in go.components)
				{
					var col = c as Collider;
					if (col == null || !col.enabled || col.destroyed) continue;
					// The ray is tested against each collider's axis-aligned world bounds, not its
					// true shape as in Unity, so a sphere or a rotated box is hit wherever its
					// bounding box is.
					Bounds b = col.bounds;
					Vector3 o = ray.origin, d = ray.direction, lo = b.min, hi = b.max;
					float tmin = 0f, tmax = float.PositiveInfinity;
					int axis = -1;
					bool miss = false;
					for (int i = 0; i < 3 && !miss; i++)
					{
						if (System.Math.Abs(d[i]) < 1e-8f) { miss = o[i] < lo[i] || o[i] > hi[i]; continue; }
						float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
						if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
						if (t1 > tmin) { tmin = t1; axis = i; }
						if (t2 < tmax) tmax = t2;
						miss = tmin > tmax;
					}
					if (miss || axis < 0 || tmin >= hitInfo.distance) continue;
					found = true;
					hitInfo.distance = tmin;
					hitInfo.point = ray.GetPoint(tmin);
					Vector3 n = Vector3.zero;
					n[axis] = d[axis] > 0f ? -1f : 1f;
					hitInfo.normal = n;
					hitInfo.collider = col;
				}
			}
			if (!found) hitInfo = new RaycastHit();
			return found;
		}
	}
}
