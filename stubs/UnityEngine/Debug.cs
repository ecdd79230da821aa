// Stand-in for Unity's UnityEngine (engine host): the log, written to standard output with its level.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message, Object context = null)
		{
			Write("[Log] ", message);
		}

		public static void LogWarning(object message, Object context = null)
		{
			Write("[Warning] ", message);
		}

		public static void LogError(object message, Object context = null)
		{
			Write("[Error] ", message);
		}

		private static void Write(string level, object message)
		{
			Console.Out.WriteLine(level + message);
		}
	}
}
