// stand-in for the engine's application facts (this machine runs the game as a Linux player)
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		public static bool isPlaying = true;
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static string persistentDataPath = Directory.GetCurrentDirectory();
	}
}
