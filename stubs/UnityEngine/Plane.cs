// stand-in for the engine's plane
namespace UnityEngine
{
	public struct Plane
	{
		public Vector3 normal;
		public float distance;

		public Plane(Vector3 a, Vector3 b, Vector3 c)
		{
			normal = Vector3.Cross(b - a, c - a).normalized;
			distance = -Vector3.Dot(normal, a);
		}

		public bool Raycast(Ray ray, out float enter)
		{
			float vd = Vector3.Dot(ray.direction, normal);
			float nd = -Vector3.Dot(ray.origin, normal) - distance;
			if (Mathf.Approximately(vd, 0f))
			{
				enter = 0f;
				return false;
			}
			enter = nd / vd;
			return enter > 0f;
		}
	}
}
