// Stand-in for Unity's UnityEngine.Debug (engine not rebuilt): logs to the console and raises Application.logMessageReceived.
using System;

namespace UnityEngine
{
	public static partial class Debug
	{
		public static void Log(object message) { Write(LogType.Log, message, ""); }
		/// <summary>
		/// The context is ignored, and Log, LogWarning and LogError hand log listeners an empty
		/// stack trace, where Unity normally passes one.
		/// </summary>
		public static void Log(object message, Object context) { Write(LogType.Log, message, ""); }
		public static void LogWarning(object message) { Write(LogType.Warning, message, ""); }
		public static void LogWarning(object message, Object context) { Write(LogType.Warning, message, ""); }
		public static void LogError(object message) { Write(LogType.Error, message, ""); }
		public static void LogError(object message, Object context) { Write(LogType.Error, message, ""); }

		public static void LogException(Exception exception)
		{
			if (exception == null) return;
			Write(LogType.Exception, exception.GetType().FullName + ": " + exception.Message, exception.StackTrace ?? "");
		}

		public static void LogException(Exception exception, Object context) { LogException(exception); }

		static void Write(LogType type, object message, string stackTrace)
		{
			string text = message == null ? "Null" : message.ToString();
			switch (type)
			{
				case LogType.Log: Console.WriteLine(text); break;
				case LogType.Warning: Console.WriteLine("Warning: " + text); break;
				case LogType.Exception:
					Console.WriteLine("Exception: " + text);
					if (stackTrace.Length > 0) Console.WriteLine(stackTrace);
					break;
				default: Console.WriteLine("Error: " + text); break;
			}
			Application.RaiseLogMessage(text, stackTrace, type);
		}
	}
}
