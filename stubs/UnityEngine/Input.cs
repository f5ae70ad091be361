// Stand-in for the engine's input; the host sets the pointer, buttons and tilt (no touches come).
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// The host queues mouse button changes, and each frame applies at most one change per button
	/// to the held, down and up flags.
	/// </summary>
	public enum TouchPhase { Began, Moved }

	public struct Touch
	{
		public Vector2 deltaPosition;
		public TouchPhase phase;
	}

	public static class Input
	{
		public static Vector3 mousePosition { get; set; }
		public static Vector3 acceleration { get; set; }
		static bool[] held = new bool[3], down = new bool[3], up = new bool[3];
		static List<KeyValuePair<int, bool>> queue = new List<KeyValuePair<int, bool>>();
		static Touch[] touches = new Touch[0];

		public static void SetMouseButton(int button, bool isDown) { queue.Add(new KeyValuePair<int, bool>(button, isDown)); }

		public static bool GetMouseButton(int button) { return held[button]; }
		public static bool GetMouseButtonDown(int button) { return down[button]; }
		public static bool GetMouseButtonUp(int button) { return up[button]; }
		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int index) { return touches[index]; }

		// one queued change per button applies to the coming frame
		internal static void NextFrame()
		{
			for (int b = 0; b < 3; b++)
			{
				down[b] = up[b] = false;
				int i = queue.FindIndex(e => e.Key == b);
				if (i < 0) continue;
				bool d = queue[i].Value;
				queue.RemoveAt(i);
				if (d == held[b]) continue;
				held[b] = d;
				if (d) down[b] = true; else up[b] = true;
			}
		}

		internal static void Reset()
		{
			mousePosition = acceleration = Vector3.zero;
			held = new bool[3]; down = new bool[3]; up = new bool[3];
			queue.Clear();
		}
	}
}
