// Stand-in for the engine's input; the host sets the pointer, buttons, touches and tilt.
using System.Collections.Generic;

namespace UnityEngine
{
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
		static HashSet<KeyCode> keys = new HashSet<KeyCode>(), keysDown = new HashSet<KeyCode>();
		static List<KeyValuePair<KeyCode, bool>> keyQueue = new List<KeyValuePair<KeyCode, bool>>();
		static Touch[] touches = new Touch[0], pendingTouches = new Touch[0];

		public static void SetMouseButton(int button, bool isDown) { queue.Add(new KeyValuePair<int, bool>(button, isDown)); }
		public static void SetKey(KeyCode key, bool isDown) { keyQueue.Add(new KeyValuePair<KeyCode, bool>(key, isDown)); }
		public static void SetTouches(params Touch[] t) { pendingTouches = t; }

		public static bool GetMouseButton(int button) { return held[button]; }
		public static bool GetMouseButtonDown(int button) { return down[button]; }
		public static bool GetMouseButtonUp(int button) { return up[button]; }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int index) { return touches[index]; }

		// one queued change per button and key, and the pending touches, apply to the coming frame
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
			touches = pendingTouches;
			pendingTouches = new Touch[0];
			keysDown.Clear();
			var seen = new HashSet<KeyCode>();
			for (int i = 0; i < keyQueue.Count; i++)
			{
				KeyValuePair<KeyCode, bool> e = keyQueue[i];
				if (!seen.Add(e.Key)) continue;
				keyQueue.RemoveAt(i--);
				if (e.Value && keys.Add(e.Key)) keysDown.Add(e.Key);
				if (!e.Value) keys.Remove(e.Key);
			}
		}

		internal static void Reset()
		{
			mousePosition = acceleration = Vector3.zero;
			held = new bool[3]; down = new bool[3]; up = new bool[3];
			queue.Clear();
			keyQueue.Clear();
			keys.Clear();
			keysDown.Clear();
			touches = pendingTouches = new Touch[0];
		}
	}
}
