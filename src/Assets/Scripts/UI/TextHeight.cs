namespace UI
{
	/// <summary>
	/// How much of a panel's height a text takes: its lines (LINE), its tallest glyph when on one line
	/// (NONLATIN, for scripts whose line height is far above their glyphs), the height of a character
	/// (CHARACTER), or none, with no margins (NONE).
	/// </summary>
	public enum TextHeight
	{
		NONE,
		LINE,
		CHARACTER,
		NONLATIN
	}
}
