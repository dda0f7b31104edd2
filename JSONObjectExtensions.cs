using System.Collections.Generic;

/// <summary>
/// Typed field reads on a JSONObject that never throw: each "Safe" read returns true only when the
/// field is there with the expected type, and otherwise leaves the default value in the out
/// parameter and returns false.
/// </summary>
public static class JSONObjectExtensions
{
	/// <summary>
	/// True when the object has the field and its value is of the given type.
	/// </summary>
	public static bool hasFieldOfType(this JSONObject json, string fieldName, JSONObject.Type type)
	{
		if (json == null || !json.HasField(fieldName))
		{
			return false;
		}
		JSONObject field = json.GetField(fieldName);
		return field != null && field.type == type;
	}

	/// <summary>
	/// Any field that is present counts, whatever its type.
	/// </summary>
	public static bool GetFieldSafe(this JSONObject json, out JSONObject value, string fieldName)
	{
		value = null;
		if (json == null || !json.HasField(fieldName))
		{
			return false;
		}
		value = json.GetField(fieldName);
		return value != null;
	}

	public static bool GetStringSafe(this JSONObject json, out string value, string fieldName)
	{
		value = null;
		if (!json.hasFieldOfType(fieldName, JSONObject.Type.STRING))
		{
			return false;
		}
		value = json.GetField(fieldName).str;
		return true;
	}

	public static bool GetFloatSafe(this JSONObject json, out float value, string fieldName)
	{
		value = 0f;
		if (!json.hasFieldOfType(fieldName, JSONObject.Type.NUMBER))
		{
			return false;
		}
		value = json.GetField(fieldName).f;
		return true;
	}

	public static bool GetIntegerSafe(this JSONObject json, out int value, string fieldName)
	{
		value = 0;
		if (!json.hasFieldOfType(fieldName, JSONObject.Type.NUMBER))
		{
			return false;
		}
		value = (int)json.GetField(fieldName).n;
		return true;
	}

	/// <summary>
	/// The field must be an array whose every item is a string; an empty array gives an empty
	/// string array and true.
	/// </summary>
	public static bool GetStringArraySafe(this JSONObject json, out string[] value, string fieldName)
	{
		value = null;
		if (!json.hasFieldOfType(fieldName, JSONObject.Type.ARRAY))
		{
			return false;
		}
		List<JSONObject> items = json.GetField(fieldName).list;
		string[] result = new string[items.Count];
		for (int i = 0; i < items.Count; i++)
		{
			if (items[i] == null || items[i].type != JSONObject.Type.STRING)
			{
				return false;
			}
			result[i] = items[i].str;
		}
		value = result;
		return true;
	}
}
