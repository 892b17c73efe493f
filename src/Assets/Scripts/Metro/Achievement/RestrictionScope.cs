// Over what an achievement restriction counts (parsed by name; Game keeps one column per value).
public enum RestrictionScope
{
	Global,
	Line,
	Train,
	Square,
	Crossing,
	Count
}
