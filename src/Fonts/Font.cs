using System.Collections.Generic;

/// <summary>
/// A typeface at a size, as the UI names it: it gives the Futile font that draws a locale's text.
/// </summary>
public class Font
{
	public Font(UI.DynamicFont dynamicFont)
	{
		this.dynamicFont = dynamicFont;
	}

	public string Name
	{
		get { return dynamicFont.Face + dynamicFont.Size; }
	}

	public float GetSize()
	{
		return dynamicFont.Size;
	}

	/// <summary>
	/// The Futile font for a locale's text, made on first use.
	/// </summary>
	public FFont GetFFont(Locale locale)
	{
		string localeId = locale != null ? locale.Id : "";
		FFont ffont;
		if (!ffonts.TryGetValue(localeId, out ffont))
		{
			ffont = new FFont(Name, dynamicFont.Size, dynamicFont.Parameters);
			ffonts[localeId] = ffont;
		}
		return ffont;
	}

	public override string ToString()
	{
		return string.Format("[Font: {0}]", Name);
	}

	UI.DynamicFont dynamicFont;
	Dictionary<string, FFont> ffonts = new Dictionary<string, FFont>();
}
