// Stand-in for Unity's UnityEngine device/platform statics (Screen, SystemInfo, SleepTimeout, Handheld, Caching): answers as a desktop window of a fixed size, 1280x720 at 96 dpi.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
	public static partial class Screen
	{
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
		public static float dpi { get { return 96f; } }

		/// <summary>Kept as set (a desktop does not dim the window anyway).</summary>
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
	}

	public static partial class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public static partial class SystemInfo
	{
		private static string s_DeviceUniqueIdentifier;

		public static string deviceModel { get { return "PC"; } }

		public static string operatingSystem { get { return RuntimeInformation.OSDescription; } }

		/// <summary>Stable for this machine and user: a SHA-1 of the machine and user names, as 40 hex digits.</summary>
		public static string deviceUniqueIdentifier
		{
			get
			{
				if (s_DeviceUniqueIdentifier == null)
				{
					byte[] hash = SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName));
					s_DeviceUniqueIdentifier = Convert.ToHexString(hash).ToLowerInvariant();
				}
				return s_DeviceUniqueIdentifier;
			}
		}
	}

	public enum FullScreenMovieControlMode { Full = 0, Minimal = 1, CancelOnInput = 2, Hidden = 3 }
	public enum FullScreenMovieScalingMode { None = 0, AspectFit = 1, AspectFill = 2, Fill = 3 }

	public static partial class Handheld
	{
		/// <summary>Full-screen movies exist on handheld devices only; on a desktop the call returns at once, showing nothing (as Unity's does).</summary>
		public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode, FullScreenMovieScalingMode scalingMode)
		{
			Debug.Log("Handheld.PlayFullScreenMovie: no movie player on this platform (" + path + ")");
			return false;
		}
	}

	/// <summary>The asset-bundle cache: WWW.LoadFromCacheOrDownload records each bundle (by file name) and version it fetched.</summary>
	public static partial class Caching
	{
		private static readonly Dictionary<string, HashSet<int>> s_Cached = new Dictionary<string, HashSet<int>>();

		public static bool ready { get { return true; } }

		public static bool IsVersionCached(string url, int version)
		{
			HashSet<int> versions;
			lock (s_Cached)
				return s_Cached.TryGetValue(FileName(url), out versions) && versions.Contains(version);
		}

		internal static void MarkCached(string url, int version)
		{
			lock (s_Cached)
			{
				HashSet<int> versions;
				string key = FileName(url);
				if (!s_Cached.TryGetValue(key, out versions))
					s_Cached[key] = versions = new HashSet<int>();
				versions.Add(version);
			}
		}

		private static string FileName(string url)
		{
			if (url == null)
				return string.Empty;
			int query = url.IndexOf('?');
			if (query >= 0)
				url = url.Substring(0, query);
			int slash = url.LastIndexOf('/');
			return slash >= 0 ? url.Substring(slash + 1) : url;
		}
	}
}
