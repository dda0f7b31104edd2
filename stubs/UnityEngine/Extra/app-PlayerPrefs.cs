// Stand-in for Unity's UnityEngine.PlayerPrefs (engine not rebuilt): the reads, the float/string writes and the key
// checks, over the same PlayerPrefs.json store as SetInt (written on Save).
namespace UnityEngine
{
	public static partial class PlayerPrefs
	{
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

	}
}
