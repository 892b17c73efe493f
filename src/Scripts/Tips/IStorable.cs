using System.Collections.Generic;

/// <summary>
/// Data that can be stored as JSON: it forms itself into a dictionary of plain values.
/// </summary>
public interface IStorable
{
	Dictionary<string, object> ToDictionary();
}
