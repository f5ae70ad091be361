// stand-in for the engine's random number source
namespace UnityEngine
{
	public static class Random
	{
		static System.Random rng = new System.Random();

		// set by the host to make a run repeatable
		public static int seed { set { rng = new System.Random(value); } }

		public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
		public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
		public static float value { get { return (float)rng.NextDouble(); } }
	}
}
