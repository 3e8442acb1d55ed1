// Stand-in for UnityEngine's Debug and LogType: prints and raises Application.logMessageReceived (engine not available here).
using System;

namespace UnityEngine
{
	public enum LogType
	{
		Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4,
	}

	public static class Debug
	{
		public static void Log(object message) { Write(LogType.Log, message?.ToString() ?? "Null", Environment.StackTrace); }
		public static void LogError(object message) { Write(LogType.Error, message?.ToString() ?? "Null", Environment.StackTrace); }
		public static void LogException(Exception exception) { Write(LogType.Exception, exception.GetType().Name + ": " + exception.Message, exception.StackTrace ?? ""); }

		static void Write(LogType type, string message, string stackTrace)
		{
			// Plain logs print to standard output and all other types to standard error, rather
			// than to Unity's Console.
			if (type == LogType.Log) Console.WriteLine(message);
			else Console.Error.WriteLine(type == LogType.Exception ? message + Environment.NewLine + stackTrace : message);
			Application.RaiseLog(message, stackTrace, type);
		}
	}
}
