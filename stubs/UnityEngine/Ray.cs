// stand-in for the engine's ray
namespace UnityEngine
{
	public struct Ray
	{
		Vector3 o, d;

		public Ray(Vector3 origin, Vector3 direction) { o = origin; d = direction.normalized; }

		/// <summary>
		/// Unity's Ray also lets origin and direction be set.
		/// </summary>
		public Vector3 origin { get { return o; } }
		public Vector3 direction { get { return d; } }
		public Vector3 GetPoint(float distance) { return o + d * distance; }
	}
}
