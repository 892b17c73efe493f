/// <summary>
/// A text in a given locale: the locale says which glyphs and direction to draw it with.
/// </summary>
public struct LocalizedString
{
	public Locale locale;
	public string localString;

	public LocalizedString(Locale locale, string localString)
	{
		this.locale = locale;
		this.localString = localString;
	}

	/// <summary>
	/// The width of the text's widest line in the given font.
	/// </summary>
	public float GetWidth(Font font)
	{
		FFont ffont = font.GetFFont(locale);
		return ffont.GetTextWidth(localString, ffont.textParams, locale.TextDirection);
	}

	public override string ToString()
	{
		return localString;
	}

	// Its callers hand a localized text to what takes a plain string (an FLabel's text, a string variable).
	public static implicit operator string(LocalizedString text)
	{
		return text.localString;
	}
}
