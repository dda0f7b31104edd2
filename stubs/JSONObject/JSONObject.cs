// Stand-in for the JSONObject Unity plug-in (global class JSONObject, not rebuilt): a JSON tree with the members the scripts use; parsing and writing are handed to System.Text.Json.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Json;

/// <summary>
/// One JSON value. Objects keep their field names in <see cref="keys"/> and the values, in the same
/// order, in <see cref="list"/>; arrays keep their items in <see cref="list"/>. Text that does not
/// parse (or null text) gives a NULL object, which converts to false, so callers that check the
/// fields they read simply find none.
/// </summary>
public class JSONObject
{
	public enum Type { NULL, STRING, NUMBER, OBJECT, ARRAY, BOOL }

	public Type type = Type.NULL;

	/// <summary>Items of an array, or values of an object (parallel to keys).</summary>
	public List<JSONObject> list;

	/// <summary>Field names of an object.</summary>
	public List<string> keys;

	public string str;

	public double n;

	public bool b;

	// Integers are written back without a fraction.
	private bool m_IsInteger;
	private long m_Long;

	public JSONObject()
	{
	}

	public JSONObject(string text) : this(text, false)
	{
	}

	/// <summary>
	/// Parses text. When strict is false, comments and trailing commas are accepted too.
	/// </summary>
	public JSONObject(string text, bool strict)
	{
		if (string.IsNullOrEmpty(text))
		{
			return;
		}
		JsonDocumentOptions options = new JsonDocumentOptions();
		if (!strict)
		{
			options.AllowTrailingCommas = true;
			options.CommentHandling = JsonCommentHandling.Skip;
		}
		try
		{
			using (JsonDocument document = JsonDocument.Parse(text, options))
			{
				CopyFrom(document.RootElement);
			}
		}
		catch (JsonException)
		{
			type = Type.NULL;
			list = null;
			keys = null;
			str = null;
		}
	}

	private JSONObject(JsonElement element)
	{
		CopyFrom(element);
	}

	private void CopyFrom(JsonElement element)
	{
		switch (element.ValueKind)
		{
			case JsonValueKind.Object:
				type = Type.OBJECT;
				list = new List<JSONObject>();
				keys = new List<string>();
				foreach (JsonProperty property in element.EnumerateObject())
				{
					keys.Add(property.Name);
					list.Add(new JSONObject(property.Value));
				}
				break;
			case JsonValueKind.Array:
				type = Type.ARRAY;
				list = new List<JSONObject>();
				foreach (JsonElement item in element.EnumerateArray())
				{
					list.Add(new JSONObject(item));
				}
				break;
			case JsonValueKind.String:
				type = Type.STRING;
				str = element.GetString();
				break;
			case JsonValueKind.Number:
				type = Type.NUMBER;
				n = element.GetDouble();
				m_IsInteger = element.TryGetInt64(out m_Long);
				break;
			case JsonValueKind.True:
			case JsonValueKind.False:
				type = Type.BOOL;
				b = element.GetBoolean();
				break;
			default:
				type = Type.NULL;
				break;
		}
	}

	/// <summary>False for null and for a NULL object (a failed parse or a JSON null).</summary>
	public static implicit operator bool(JSONObject o)
	{
		return o != null && o.type != Type.NULL;
	}

	public float f
	{
		get { return (float)n; }
	}

	public bool IsNumber
	{
		get { return type == Type.NUMBER; }
	}

	public bool IsNull
	{
		get { return type == Type.NULL; }
	}

	public bool IsArray
	{
		get { return type == Type.ARRAY; }
	}

	/// <summary>Number of items or fields; 0 for a value that holds none.</summary>
	public int Count
	{
		get { return list == null ? 0 : list.Count; }
	}

	/// <summary>The item at index, or null past the end.</summary>
	public JSONObject this[int index]
	{
		get { return list != null && index >= 0 && index < list.Count ? list[index] : null; }
	}

	/// <summary>The value of the field with this name, or null when there is none.</summary>
	public JSONObject this[string name]
	{
		get { return GetField(name); }
	}

	public bool HasField(string name)
	{
		return type == Type.OBJECT && keys != null && keys.IndexOf(name) >= 0;
	}

	/// <summary>The value of the first field with this name, or null when there is none.</summary>
	public JSONObject GetField(string name)
	{
		if (type != Type.OBJECT || keys == null)
		{
			return null;
		}
		int index = keys.IndexOf(name);
		return index >= 0 ? list[index] : null;
	}

	public void AddField(string name, JSONObject value)
	{
		if (type != Type.OBJECT)
		{
			// A NULL object (as made by new JSONObject()) becomes an object on its first field.
			type = Type.OBJECT;
			list = new List<JSONObject>();
			keys = new List<string>();
		}
		keys.Add(name);
		list.Add(value ?? new JSONObject());
	}

	public void AddField(string name, string value)
	{
		AddField(name, CreateString(value));
	}

	public void AddField(string name, int value)
	{
		AddField(name, CreateInteger(value));
	}

	/// <summary>Appends an item; a NULL object becomes an array on its first item.</summary>
	public void Add(JSONObject item)
	{
		if (type != Type.ARRAY)
		{
			type = Type.ARRAY;
			list = new List<JSONObject>();
			keys = null;
		}
		list.Add(item ?? new JSONObject());
	}

	public void Add(string item)
	{
		Add(CreateString(item));
	}

	private static JSONObject CreateString(string value)
	{
		JSONObject result = new JSONObject();
		if (value != null)
		{
			result.type = Type.STRING;
			result.str = value;
		}
		return result;
	}

	private static JSONObject CreateInteger(long value)
	{
		JSONObject result = new JSONObject();
		result.type = Type.NUMBER;
		result.n = value;
		result.m_Long = value;
		result.m_IsInteger = true;
		return result;
	}

	/// <summary>The value as compact JSON text.</summary>
	public override string ToString()
	{
		using (MemoryStream stream = new MemoryStream())
		{
			using (Utf8JsonWriter writer = new Utf8JsonWriter(stream))
			{
				Write(writer);
			}
			return Encoding.UTF8.GetString(stream.ToArray());
		}
	}

	private void Write(Utf8JsonWriter writer)
	{
		switch (type)
		{
			case Type.OBJECT:
				writer.WriteStartObject();
				for (int index = 0; index < list.Count; index++)
				{
					writer.WritePropertyName(keys[index]);
					list[index].Write(writer);
				}
				writer.WriteEndObject();
				break;
			case Type.ARRAY:
				writer.WriteStartArray();
				foreach (JSONObject item in list)
				{
					item.Write(writer);
				}
				writer.WriteEndArray();
				break;
			case Type.STRING:
				writer.WriteStringValue(str);
				break;
			case Type.NUMBER:
				if (m_IsInteger)
				{
					writer.WriteNumberValue(m_Long);
				}
				else if (double.IsNaN(n) || double.IsInfinity(n))
				{
					writer.WriteNullValue();
				}
				else
				{
					writer.WriteNumberValue(n);
				}
				break;
			case Type.BOOL:
				writer.WriteBooleanValue(b);
				break;
			default:
				writer.WriteNullValue();
				break;
		}
	}
}
