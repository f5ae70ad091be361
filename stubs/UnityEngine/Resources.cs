// stand-in for the engine's asset loading by path; the host registers the assets under their paths
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Resources
	{
		static Dictionary<string, Object> assets = new Dictionary<string, Object>();

		public static void Register(string path, Object asset) { assets[path] = asset; }

		public static Object Load(string path)
		{
			Object o;
			return assets.TryGetValue(path, out o) && o ? o : null;
		}
	}
}
