// Stand-in for the engine's renderer: visibility and material; draws nothing.
namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		Material mat;

		public Material material { get { return mat ?? (mat = new Material()); } set { mat = value; } }
	}
}
