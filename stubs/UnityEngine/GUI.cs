// stand-in for the engine's immediate-mode GUI
namespace UnityEngine
{
	public static class GUI
	{
		// no renderer is rebuilt here, so a drawn texture shows nowhere
		public static void DrawTexture(Rect position, Texture image)
		{
		}
	}
}
