// stand-in for the engine's handheld device functions
namespace UnityEngine
{
	public static class Handheld
	{
		public static void Vibrate()
		{
			// this machine has no vibration motor: nothing to shake
		}
	}
}
