namespace UI
{
	/// <summary>
	/// How a label lays out its lines: Left and Center break them at the label's width, DontBreak keeps
	/// each line whole.
	/// </summary>
	public enum TextJustification
	{
		Left,
		Center,
		DontBreak
	}
}
