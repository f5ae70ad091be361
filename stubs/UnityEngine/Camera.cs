// Stand-in for the engine's camera: main camera lookup and perspective/orthographic projection.
namespace UnityEngine
{
	/// <summary>
	/// Finds the main camera by tag among active objects and maps points between world, screen and
	/// viewport for perspective or orthographic views.
	/// </summary>
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public bool orthographic;
		public float orthographicSize = 5f;

		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.objects)
					if (go.tag == "MainCamera" && go.activeInHierarchy)
					{
						Camera c = go.GetComponent<Camera>();
						if (c != null && c.enabled) return c;
					}
				return null;
			}
		}

		float HalfHeight(float depth) { return orthographic ? orthographicSize : depth * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); }
		static float Aspect { get { return (float)Screen.width / Screen.height; } }

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float h = HalfHeight(p.z);
			return new Vector3((p.x / (h * Aspect) * 0.5f + 0.5f) * Screen.width, (p.y / h * 0.5f + 0.5f) * Screen.height, p.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			float h = HalfHeight(position.z);
			var p = new Vector3((position.x * 2f - 1f) * h * Aspect, (position.y * 2f - 1f) * h, position.z);
			return transform.position + transform.rotation * p;
		}
	}
}
