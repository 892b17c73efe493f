/// <summary>
/// A value of an audio loadout's harmony (AudioHarmonyDefinition): a list of note names written out
/// (["C4", "E4", "G4"]), one note name ("C4"), or "$name", one of the named values of the loadout it is read for
/// (AudioLoadout.GetValue). The name is looked up in the loadout that builds the harmony, so that a loadout based on
/// another can change the notes of the harmony it inherits.
/// </summary>
public class Attribute
{
	private const char ReferencePrefix = '$';
	private const int MaxReferenceDepth = 8;

	private string[] strings;
	private string reference;

	private Attribute()
	{
	}

	public static Attribute FromJSON(object json)
	{
		Attribute attribute = new Attribute();
		JSON.Array array = JSON.ToObject(json) as JSON.Array;
		if (array != null)
		{
			attribute.strings = new string[array.Count];
			for (int i = 0; i < array.Count; i++)
			{
				attribute.strings[i] = array.GetString(i);
			}
		}
		else
		{
			string text = json as string;
			if (text != null && text.Length > 1 && text[0] == ReferencePrefix)
			{
				attribute.reference = text.Substring(1);
			}
			else if (text != null)
			{
				attribute.strings = new string[] { text };
			}
		}
		return attribute;
	}

	/// <summary>
	/// Gets the note names, or null if a named value is missing.
	/// </summary>
	public string[] GetStringArray(AudioLoadout loadout)
	{
		Attribute attribute = this;
		for (int depth = 0; attribute != null && attribute.reference != null; depth++)
		{
			if (depth == MaxReferenceDepth)
			{
				Metro.Debug.LogWarning("Attribute: The value ${0} refers to itself.", reference);
				return null;
			}
			attribute = loadout.GetValue(attribute.reference);
		}
		return attribute == null ? null : attribute.strings;
	}
}
