// stand-in for the engine's texture base
namespace UnityEngine
{
	public class Texture : Object
	{
		protected int w, h;

		public int width { get { return w; } }
		public int height { get { return h; } }
	}
}
