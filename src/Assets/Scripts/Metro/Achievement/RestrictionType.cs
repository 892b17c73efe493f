// What an achievement restricts (parsed by name from the achievement definitions; Game keeps one row per value).
public enum RestrictionType
{
	Line,
	Locomotive,
	Carriage,
	Crossing,
	Loop,
	Station,
	Hub,
	Count
}
