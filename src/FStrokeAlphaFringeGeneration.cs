using System;

// Which borders of a stroke get an alpha fringe (anti-aliasing): its two sides, its ends, or both.
[Flags]
public enum FStrokeAlphaFringeGeneration
{
	None = 0,
	Sides = 1,
	End = 2,
	All = Sides | End,
}
