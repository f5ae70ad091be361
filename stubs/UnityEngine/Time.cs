// Stand-in for the engine's clock; the frame loop (Engine.Step) advances it.
namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float fixedDeltaTime { get; set; }
		public static int frameCount { get; internal set; }

		static Time() { Reset(); }

		internal static void Reset()
		{
			time = 0f;
			frameCount = 0;
			fixedDeltaTime = deltaTime = 0.02f;
		}
	}
}
