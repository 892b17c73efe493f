using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

/// <summary>
/// One language's strings, read from its table in Resources/Strings/&lt;id&gt;: one text a line, "ID = text".
/// Lines starting with '#' are comments, "@name", "@direction" and "@selectable" describe the locale,
/// "\n" in a text breaks the line, "{PARAMETER}" is filled from the key's parameters ("{NUM}" from its
/// count when no parameter gives it), and "one|other" gives the forms for a count of one and any other.
/// </summary>
public class Locale
{
	public Locale(string id, string table)
	{
		Id = id;
		Name = id;
		IsSelectable = true;
		TextDirection = TextDirection.LEFT_TO_RIGHT;
		Parse(table);
	}

	#region Properties
	public string Id { get; private set; }

	public string Name { get; private set; }

	public bool IsSelectable { get; private set; }

	public TextDirection TextDirection { get; private set; }
	#endregion

	#region Public methods
	public bool HasString(StringId id)
	{
		return strings.ContainsKey(id);
	}

	/// <summary>
	/// The text of a key in this locale, else in the fallback locale, else the id's name.
	/// </summary>
	public LocalizedString GetString(StringKey key)
	{
		if (key.id == StringId.NONE)
		{
			return new LocalizedString(this, "");
		}
		string[] forms;
		if (!strings.TryGetValue(key.id, out forms))
		{
			Locale fallback = LocaleDatabase.Instance.FallbackLocale;
			if (fallback != null && fallback != this && fallback.HasString(key.id))
			{
				return fallback.GetString(key);
			}
			return new LocalizedString(this, key.id.ToString());
		}
		string text = (forms.Length > 1 && key.count != 1) ? forms[1] : forms[0];
		return new LocalizedString(this, FillParameters(text, key));
	}

	/// <summary>
	/// The text of an id used as a noun inside another text ("Classic" in "in Classic mode").
	/// </summary>
	public string GetNoun(StringId id)
	{
		return GetString(id).localString;
	}

	/// <summary>
	/// The label of a day of the week, 0 being Monday.
	/// </summary>
	public StringId GetDayLabel(int day)
	{
		return StringId.MONDAY + ((day % 7) + 7) % 7;
	}

	public string FormatNumber(int number)
	{
		return number.ToString("N0", CultureInfo.InvariantCulture);
	}

	// A date, a time of day, and both, as shown beside a saved game or profile.
	public string FormatDate(DateTime date)
	{
		return date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
	}

	public string FormatTime(DateTime time)
	{
		return time.ToString("HH:mm", CultureInfo.InvariantCulture);
	}

	public string FormatDateTime(DateTime dateTime)
	{
		return FormatDate(dateTime) + " " + FormatTime(dateTime);
	}

	public StringKey FormatMinutes(int minutes)
	{
		if (minutes >= 60)
		{
			int hours = minutes / 60;
			return new StringKey(StringId.HOURS, hours, new Dictionary<StringParameterId, string> { { StringParameterId.DURATION, FormatNumber(hours) } });
		}
		return new StringKey(StringId.MINUTES, minutes, new Dictionary<StringParameterId, string> { { StringParameterId.DURATION, FormatNumber(minutes) } });
	}

	// The case forms of a name set inside a text ("to London", "in London"): English names take no endings,
	// the text around them carries the preposition.
	public string DativeFormat(string name)
	{
		return name;
	}

	public string IllativeFormat(string name)
	{
		return name;
	}

	public string LocativeFormat(string name)
	{
		return name;
	}

	/// <summary>
	/// The word of a line that starts at charIndex, for breaking lines between words; charIndex moves past it.
	/// </summary>
	public string GetNextToken(string line, ref int charIndex)
	{
		int start = charIndex;
		while (charIndex < line.Length && line[charIndex] != ' ')
		{
			charIndex++;
		}
		return line.Substring(start, charIndex - start);
	}

	public override string ToString()
	{
		return string.Format("[Locale: {0}]", Id);
	}
	#endregion

	#region Private methods
	void Parse(string table)
	{
		string[] lines = table.Split('\n');
		for (int i = 0; i < lines.Length; i++)
		{
			string line = lines[i].Trim();
			if (line.Length == 0 || line[0] == '#')
			{
				continue;
			}
			int equals = line.IndexOf('=');
			if (equals < 0)
			{
				Metro.Debug.LogWarning("Locale {0}: line {1} has no '='.", Id, i + 1);
				continue;
			}
			string name = line.Substring(0, equals).Trim();
			string text = line.Substring(equals + 1).Trim().Replace("\\n", "\n");
			if (name == "@name")
			{
				Name = text;
			}
			else if (name == "@direction")
			{
				TextDirection = (TextDirection)Enum.Parse(typeof(TextDirection), text);
			}
			else if (name == "@selectable")
			{
				IsSelectable = text == "true";
			}
			else
			{
				StringId id;
				if (Enum.TryParse(name, out id))
				{
					strings[id] = text.Split('|');
				}
				else
				{
					Metro.Debug.LogWarning("Locale {0}: no string id {1}.", Id, name);
				}
			}
		}
	}

	string FillParameters(string text, StringKey key)
	{
		if (text.IndexOf('{') < 0)
		{
			return text;
		}
		StringBuilder builder = new StringBuilder(text);
		if (key.parameters != null)
		{
			foreach (KeyValuePair<StringParameterId, string> parameter in key.parameters)
			{
				builder.Replace("{" + parameter.Key + "}", parameter.Value);
			}
		}
		if (key.count >= 0)
		{
			builder.Replace("{NUM}", FormatNumber(key.count));
		}
		return builder.ToString();
	}
	#endregion

	#region Private data
	Dictionary<StringId, string[]> strings = new Dictionary<StringId, string[]>();
	#endregion
}
