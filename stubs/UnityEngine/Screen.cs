// stand-in for the engine's screen size (set by the host)
namespace UnityEngine
{
	public static class Screen
	{
		public static int width = 800;
		public static int height = 480;
	}
}
