using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Reads JSON data: MiniJSON parses the text, and JSON.Dictionary and JSON.Array give typed access to
/// the parsed values, with a default for whatever is missing.
/// </summary>
public static class JSON
{
	/// <summary>
	/// Loads and parses a JSON text resource (e.g. "Trains/default"). Null if missing or invalid.
	/// </summary>
	public static object Load(string resourcePath)
	{
		TextAsset textAsset = Resources.Load<TextAsset>(resourcePath);
		if (textAsset == null)
		{
			return null;
		}
		return LoadFromString(textAsset.text);
	}

	/// <summary>
	/// Parses JSON text into a JSON.Dictionary, a JSON.Array or a plain value.
	/// </summary>
	public static object LoadFromString(string text)
	{
		return ToObject(Json.Deserialize(text));
	}

	/// <summary>
	/// Parses a UGC folder's JSON file (e.g. "themes.json") into value (null if invalid). False if the folder has none.
	/// </summary>
	public static bool LoadUgcFile(string ugcPath, string fileName, out object value)
	{
		string path = System.IO.Path.Combine(ugcPath, fileName);
		bool exists = System.IO.File.Exists(path);
		value = exists ? LoadFromString(System.IO.File.ReadAllText(path)) : null;
		return exists;
	}

	/// <summary>
	/// Wraps a value parsed by MiniJSON: dictionaries and lists become JSON.Dictionary and JSON.Array.
	/// </summary>
	public static object ToObject(object value)
	{
		if (value is Dictionary<string, object>)
		{
			return new Dictionary((Dictionary<string, object>)value);
		}
		if (value is List<object>)
		{
			return new Array((List<object>)value);
		}
		return value;
	}

	static int ToInt(object value, int defaultValue)
	{
		if (value is long || value is int || value is double || value is float)
		{
			return (int)Convert.ToDouble(value, CultureInfo.InvariantCulture);
		}
		if (value is bool)
		{
			return ((bool)value) ? 1 : 0;
		}
		int result;
		if (value is string && int.TryParse((string)value, NumberStyles.Integer, CultureInfo.InvariantCulture, out result))
		{
			return result;
		}
		return defaultValue;
	}

	static float ToFloat(object value, float defaultValue)
	{
		if (value is long || value is int || value is double || value is float)
		{
			return (float)Convert.ToDouble(value, CultureInfo.InvariantCulture);
		}
		float result;
		if (value is string && float.TryParse((string)value, NumberStyles.Float, CultureInfo.InvariantCulture, out result))
		{
			return result;
		}
		return defaultValue;
	}

	static bool ToBool(object value, bool defaultValue)
	{
		if (value is bool)
		{
			return (bool)value;
		}
		if (value is long || value is int || value is double)
		{
			return Convert.ToDouble(value, CultureInfo.InvariantCulture) != 0.0;
		}
		bool result;
		if (value is string && bool.TryParse((string)value, out result))
		{
			return result;
		}
		return defaultValue;
	}

	static string ToText(object value, string defaultValue)
	{
		if (value == null)
		{
			return defaultValue;
		}
		if (value is string)
		{
			return (string)value;
		}
		return Convert.ToString(value, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Colours are written "#RRGGBB" or "#RRGGBBAA" (the # is optional).
	/// </summary>
	static Color32 ToColor(object value)
	{
		string text = value as string;
		if (text != null)
		{
			text = text.TrimStart('#');
			uint rgba;
			if ((text.Length == 6 || text.Length == 8) && uint.TryParse(text, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out rgba))
			{
				if (text.Length == 6)
				{
					rgba = (rgba << 8) | 0xFF;
				}
				return new Color32((byte)(rgba >> 24), (byte)(rgba >> 16), (byte)(rgba >> 8), (byte)rgba);
			}
		}
		return new Color32(255, 255, 255, 255);
	}

	static Dictionary ToDictionary(object value)
	{
		if (value is Dictionary)
		{
			return (Dictionary)value;
		}
		if (value is Dictionary<string, object>)
		{
			return new Dictionary((Dictionary<string, object>)value);
		}
		return null;
	}

	static Array ToArray(object value)
	{
		if (value is Array)
		{
			return (Array)value;
		}
		if (value is List<object>)
		{
			return new Array((List<object>)value);
		}
		return null;
	}

	/// <summary>
	/// A JSON object.
	/// </summary>
	public class Dictionary
	{
		private Dictionary<string, object> values;

		public Dictionary(Dictionary<string, object> values)
		{
			this.values = values ?? new Dictionary<string, object>();
		}

		public object this[string key]
		{
			get
			{
				object value;
				values.TryGetValue(key, out value);
				return value;
			}
		}

		public ICollection<string> Keys { get { return values.Keys; } }

		public int Count { get { return values.Count; } }

		public bool ContainsKey(string key)
		{
			return values.ContainsKey(key);
		}

		public string GetString(string key, string defaultValue = null)
		{
			return ToText(this[key], defaultValue);
		}

		public int GetInt(string key, int defaultValue = 0)
		{
			return ToInt(this[key], defaultValue);
		}

		public float GetFloat(string key, float defaultValue = 0.0f)
		{
			return ToFloat(this[key], defaultValue);
		}

		public bool GetBool(string key, bool defaultValue = false)
		{
			return ToBool(this[key], defaultValue);
		}

		public Color32 GetColor(string key)
		{
			return ToColor(this[key]);
		}

		public Array GetArray(string key)
		{
			return ToArray(this[key]);
		}

		public Dictionary GetDictionary(string key)
		{
			return ToDictionary(this[key]);
		}
	}

	/// <summary>
	/// A JSON array.
	/// </summary>
	public class Array
	{
		private List<object> values;

		public Array(List<object> values)
		{
			this.values = values ?? new List<object>();
		}

		public int Count { get { return values.Count; } }

		public object this[int index]
		{
			get { return values[index]; }
		}

		public string GetString(int index, string defaultValue = null)
		{
			return ToText(values[index], defaultValue);
		}

		public int GetInt(int index, int defaultValue = 0)
		{
			return ToInt(values[index], defaultValue);
		}

		public float GetFloat(int index, float defaultValue = 0.0f)
		{
			return ToFloat(values[index], defaultValue);
		}

		public Array GetArray(int index)
		{
			return ToArray(values[index]);
		}

		public Dictionary GetDictionary(int index)
		{
			return ToDictionary(values[index]);
		}
	}
}
