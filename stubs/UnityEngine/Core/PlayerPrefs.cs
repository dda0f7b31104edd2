// Stand-in for Unity's UnityEngine.PlayerPrefs (engine not rebuilt): kept in PlayerPrefs.json under Application.persistentDataPath
// (SetInt writes the file at once; the float and string values reach it on the next Save).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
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

		public static void SetFloat(string key, float value)
		{
			Store data = Data;
			data.ints.Remove(key);
			data.strings.Remove(key);
			data.floats[key] = value;
		}

		public static void SetString(string key, string value)
		{
			Store data = Data;
			data.ints.Remove(key);
			data.floats.Remove(key);
			data.strings[key] = value ?? string.Empty;
		}

		// As in Unity, a key stored as another type reads as the default.
		public static int GetInt(string key, int defaultValue = 0)
		{
			int value;
			return Data.ints.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static float GetFloat(string key, float defaultValue = 0f)
		{
			float value;
			return Data.floats.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static string GetString(string key, string defaultValue = "")
		{
			string value;
			return Data.strings.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static bool HasKey(string key)
		{
			Store data = Data;
			return data.ints.ContainsKey(key) || data.floats.ContainsKey(key) || data.strings.ContainsKey(key);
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
