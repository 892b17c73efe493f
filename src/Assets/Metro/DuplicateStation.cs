using System;

// The error shown when the player drags a line back to a station it already serves (other than its first).
public class DuplicateStation : LinkError
{
	public static Type Type
	{
		get { return typeof (DuplicateStation); }
	}

	public DuplicateStation (Station station) : base ()
	{
		this.station = station;
	}
}
