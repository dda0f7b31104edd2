// Stand-in for Unity's UnityEngine.Application (engine not rebuilt): the running player's facts, paths and quit request.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static partial class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);

		public static event LogCallback logMessageReceived;

		// Every URL the scripts asked to open, in order (there is no browser to open them in).
		public static readonly List<string> OpenedURLs = new List<string>();

		static int s_TargetFrameRate = -1;
		static bool s_InLogCallback;

		public static bool isPlaying { get { return true; } }

		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }

		public static int targetFrameRate
		{
			get { return s_TargetFrameRate; }
			set { s_TargetFrameRate = value; }
		}

		// MELRIRIA_DATA_PATH when set, else PersistentData under the working directory; created on first use.
		public static string persistentDataPath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("MELRIRIA_DATA_PATH");
				if (string.IsNullOrEmpty(path)) path = Path.Combine(Directory.GetCurrentDirectory(), "PersistentData");
				Directory.CreateDirectory(path);
				return path;
			}
		}

		public static void OpenURL(string url)
		{
			OpenedURLs.Add(url);
			Debug.Log("Application.OpenURL: " + url);
		}

		public static void Quit()
		{
			EngineLoop.s_QuitRequested = true;
		}

		// No scene files exist in this build: the operation only completes on the next frame.
		public static AsyncOperation LoadLevelAdditiveAsync(string levelName)
		{
			return EngineLoop.CompleteNextFrame(new AsyncOperation());
		}

		internal static void RaiseLogMessage(string condition, string stackTrace, LogType type)
		{
			LogCallback handler = logMessageReceived;
			if (handler == null || s_InLogCallback) return;
			s_InLogCallback = true;
			try { handler(condition, stackTrace, type); }
			catch (Exception e) { Console.WriteLine("Exception in log callback: " + e); }
			finally { s_InLogCallback = false; }
		}
	}
}
