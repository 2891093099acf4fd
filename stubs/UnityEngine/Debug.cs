// Stand-in for UnityEngine.Debug (the player log: one line a message on standard output).
using System;

namespace UnityEngine
{
	public static class Debug
	{
		static string S(object m) => m == null ? "Null" : m.ToString();
		public static void Log(object message) => Console.Out.WriteLine(S(message));
		public static void LogWarning(object message) => Console.Out.WriteLine("Warning: " + S(message));
		public static void LogError(object message) => Console.Out.WriteLine("Error: " + S(message));
		public static void LogException(Exception exception) => Console.Out.WriteLine("Exception: " + exception);
	}
}
