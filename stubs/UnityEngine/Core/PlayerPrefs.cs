// Stand-in for Unity's UnityEngine.PlayerPrefs (engine not rebuilt): kept in PlayerPrefs.json under Application.persistentDataPath.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static partial class PlayerPrefs
	{
		sealed class Store
		{
			public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
			public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
			public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
		}

		static Store s_Store;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

		static Store Data
		{
			get
			{
				if (s_Store == null)
				{
					string path = FilePath;
					if (File.Exists(path))
					{
						try { s_Store = JsonSerializer.Deserialize<Store>(File.ReadAllText(path)); }
						catch (Exception e) { Debug.LogWarning("PlayerPrefs: unreadable " + path + ": " + e.Message); }
					}
					if (s_Store == null) s_Store = new Store();
				}
				return s_Store;
			}
		}

		public static void SetInt(string key, int value)
		{
			Store data = Data;
			data.floats.Remove(key);
			data.strings.Remove(key);
			data.ints[key] = value;
			Save();
		}

		public static void Save()
		{
			if (s_Store == null) return;
			File.WriteAllText(FilePath, JsonSerializer.Serialize(s_Store, new JsonSerializerOptions { WriteIndented = true }));
		}

		// EngineLoop.Reset: forget the cache, the file is read again on next use.
		internal static void ClearCache() { s_Store = null; }
	}
}
