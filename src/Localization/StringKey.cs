using System.Collections.Generic;

/// <summary>
/// Names a localized text: its string id, the count that picks its plural form (-1 when it has none),
/// and the values of the parameters its text names.
/// </summary>
public struct StringKey
{
	public StringId id;
	public int count;
	public Dictionary<StringParameterId, string> parameters;

	public StringKey(StringId id)
		: this(id, -1, null)
	{
	}

	public StringKey(StringId id, Dictionary<StringParameterId, string> parameters)
		: this(id, -1, parameters)
	{
	}

	public StringKey(StringId id, int count)
		: this(id, count, null)
	{
	}

	public StringKey(StringId id, int count, Dictionary<StringParameterId, string> parameters)
	{
		this.id = id;
		this.count = count;
		this.parameters = parameters;
	}

	public static implicit operator StringKey(StringId id)
	{
		return new StringKey(id);
	}

	// Two keys are the same text when they name the same id, count and parameters.
	public static bool operator ==(StringKey a, StringKey b)
	{
		return a.id == b.id && a.count == b.count && a.parameters == b.parameters;
	}

	public static bool operator !=(StringKey a, StringKey b)
	{
		return !(a == b);
	}

	public override string ToString()
	{
		return string.Format("[StringKey: {0}, count={1}]", id, count);
	}
}
