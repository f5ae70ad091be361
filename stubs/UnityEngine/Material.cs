// Stand-in for the engine's material: texture offsets are taken and not drawn (no renderer is rebuilt).
namespace UnityEngine
{
	public class Material : Object
	{
		public void SetTextureOffset(string propertyName, Vector2 offset) { }
	}
}
