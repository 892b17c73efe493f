using System;

namespace UI
{
	/// <summary>
	/// A panel button's look: its colour (DISABLED, RADIO, YELLOW, SECONDARY, DarkText) and its size.
	/// </summary>
	[Flags]
	public enum ButtonFlags
	{
		NONE = 0,
		DEFAULT = NONE,
		DISABLED = 1 << 0,
		RADIO = 1 << 1,
		YELLOW = 1 << 2,
		SECONDARY = 1 << 3,
		DarkText = 1 << 4,
		TINY = 1 << 5,
		XSMALL = 1 << 6,
		SMALL = 1 << 7,
		SmallCheckbox = 1 << 8,
		MEDIUM = 1 << 9,
		MEDIUMLARGE = 1 << 10,
		LARGE = 1 << 11,
		XLARGE = 1 << 12,
		XXLARGE = 1 << 13
	}
}
