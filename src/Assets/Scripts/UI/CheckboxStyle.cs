namespace UI
{
	/// <summary>
	/// How a checkbox is drawn: as a menu toggle, an option in a list, or a bare box.
	/// </summary>
	public enum CheckboxStyle
	{
		MENU,
		OPTION,
		BLANK
	}
}
