// stand-in for the engine's console log, written to standard error
using System;

namespace UnityEngine
{
	public static class Debug
	{
		public static void LogWarning(object message) { Console.Error.WriteLine("warning: " + message); }
	}
}
