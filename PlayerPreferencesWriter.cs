using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The one door to the device's PlayerPrefs. It adds the types PlayerPrefs lacks (long is kept as
/// its decimal string, bool as 1/0 int), an optional tag that scopes a key to a machine or request
/// tag ("key_tag"), and a record of every key it wrote with its kind, so the whole set can be sent
/// to the server and written back (see PlayerPreferencesSyncer).
/// </summary>
public static class PlayerPreferencesWriter
{
	public const string DID_SEE_FIRST_TIME_EXPERIENCE_KEY = "didSeeFirstTimeExperience";

	/// <summary>Kinds of stored values, as recorded in the key list and sent to the server.</summary>
	public const string KIND_INT = "int";
	public const string KIND_LONG = "long";
	public const string KIND_FLOAT = "float";
	public const string KIND_BOOL = "bool";
	public const string KIND_STRING = "string";

	// PlayerPrefs cannot list its keys, so the written ones are kept under this key as "kind:key" lines.
	private const string KEYS_ENTRY = "__playerPreferencesKeys";

	private static Dictionary<string, string> s_Kinds;
	// The stored list the cache was read from: a PlayerPrefs store read afresh gives another instance.
	private static string s_KindsSource;

	private static Dictionary<string, string> kinds
	{
		get
		{
			string stored = PlayerPrefs.GetString(KEYS_ENTRY, string.Empty);
			if (s_Kinds == null || !ReferenceEquals(stored, s_KindsSource))
			{
				s_Kinds = new Dictionary<string, string>();
				foreach (string line in stored.Split('\n'))
				{
					int colon = line.IndexOf(':');
					if (colon > 0)
					{
						s_Kinds[line.Substring(colon + 1)] = line.Substring(0, colon);
					}
				}
				s_KindsSource = stored;
			}
			return s_Kinds;
		}
	}

	/// <summary>A null or empty tag leaves the key as it is.</summary>
	public static string TaggedKey(string key, string tag)
	{
		if (string.IsNullOrEmpty(tag))
		{
			return key;
		}
		return key + "_" + tag;
	}

	private static void remember(string key, string kind)
	{
		Dictionary<string, string> known = kinds;
		string storedKind;
		if (!known.TryGetValue(key, out storedKind) || storedKind != kind)
		{
			known[key] = kind;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> entry in known)
			{
				lines.Add(entry.Value + ":" + entry.Key);
			}
			s_KindsSource = string.Join("\n", lines.ToArray());
			PlayerPrefs.SetString(KEYS_ENTRY, s_KindsSource);
		}
	}

	public static bool HasKey(string key, string tag = null)
	{
		return PlayerPrefs.HasKey(TaggedKey(key, tag));
	}

	public static void SetInt(string key, int value, string tag = null)
	{
		key = TaggedKey(key, tag);
		PlayerPrefs.SetInt(key, value);
		remember(key, KIND_INT);
	}

	public static int GetInt(string key, string tag = null)
	{
		return PlayerPrefs.GetInt(TaggedKey(key, tag));
	}

	public static void SetLong(string key, long value, string tag = null)
	{
		key = TaggedKey(key, tag);
		PlayerPrefs.SetString(key, value.ToString(CultureInfo.InvariantCulture));
		remember(key, KIND_LONG);
	}

	/// <summary>A missing or unreadable value reads as 0.</summary>
	public static long GetLong(string key, string tag = null)
	{
		long value;
		long.TryParse(PlayerPrefs.GetString(TaggedKey(key, tag), "0"), NumberStyles.Integer, CultureInfo.InvariantCulture, out value);
		return value;
	}

	public static void SetFloat(string key, float value, string tag = null)
	{
		key = TaggedKey(key, tag);
		PlayerPrefs.SetFloat(key, value);
		remember(key, KIND_FLOAT);
	}

	public static float GetFloat(string key, string tag = null)
	{
		return PlayerPrefs.GetFloat(TaggedKey(key, tag));
	}

	public static void SetBool(string key, bool value, string tag = null)
	{
		key = TaggedKey(key, tag);
		PlayerPrefs.SetInt(key, value ? 1 : 0);
		remember(key, KIND_BOOL);
	}

	/// <summary>A missing key reads as false.</summary>
	public static bool GetBool(string key, string tag = null)
	{
		return PlayerPrefs.GetInt(TaggedKey(key, tag)) != 0;
	}

	public static void SetString(string key, string value, string tag = null)
	{
		key = TaggedKey(key, tag);
		PlayerPrefs.SetString(key, value);
		remember(key, KIND_STRING);
	}

	/// <summary>A missing key reads as null.</summary>
	public static string GetString(string key, string tag = null)
	{
		key = TaggedKey(key, tag);
		if (!PlayerPrefs.HasKey(key))
		{
			return null;
		}
		return PlayerPrefs.GetString(key);
	}

	public static void Save()
	{
		PlayerPrefs.Save();
	}

	/// <summary>Every key written through this class, with its kind (KIND_*).</summary>
	public static Dictionary<string, string> GetKnownKeys()
	{
		return new Dictionary<string, string>(kinds);
	}

	/// <summary>The stored value of a known key as text, in the form SetFromText reads back.</summary>
	public static string GetAsText(string key, string kind)
	{
		switch (kind)
		{
			case KIND_INT: return GetInt(key).ToString(CultureInfo.InvariantCulture);
			case KIND_LONG: return GetLong(key).ToString(CultureInfo.InvariantCulture);
			case KIND_FLOAT: return GetFloat(key).ToString("R", CultureInfo.InvariantCulture);
			case KIND_BOOL: return GetBool(key) ? "1" : "0";
			default: return GetString(key) ?? string.Empty;
		}
	}

	/// <summary>Writes a value given as text under its kind; false when the text does not fit the kind.</summary>
	public static bool SetFromText(string key, string kind, string text)
	{
		switch (kind)
		{
			case KIND_INT:
				int intValue;
				if (!int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out intValue)) return false;
				SetInt(key, intValue);
				return true;
			case KIND_LONG:
				long longValue;
				if (!long.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out longValue)) return false;
				SetLong(key, longValue);
				return true;
			case KIND_FLOAT:
				float floatValue;
				if (!float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out floatValue)) return false;
				SetFloat(key, floatValue);
				return true;
			case KIND_BOOL:
				SetBool(key, text == "1" || string.Equals(text, "true", StringComparison.OrdinalIgnoreCase));
				return true;
			case KIND_STRING:
				SetString(key, text);
				return true;
		}
		return false;
	}
}
