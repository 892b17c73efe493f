/// <summary>
/// The shape of a station, and of the passengers going to it. A set of flags: STANDARD is the three common
/// shapes, SPECIAL the seven rarer ones (see StationTypes for their order and names).
/// </summary>
[System.Flags]
public enum StationType
{
	NONE = 0,
	CIRCLE = 1 << 0,
	TRIANGLE = 1 << 1,
	SQUARE = 1 << 2,
	CROSS = 1 << 3,
	DIAMOND = 1 << 4,
	EGG = 1 << 5,
	GEM = 1 << 6,
	PENTAGON = 1 << 7,
	STAR = 1 << 8,
	WEDGE = 1 << 9,
	STANDARD = CIRCLE | TRIANGLE | SQUARE,
	SPECIAL = CROSS | DIAMOND | EGG | GEM | PENTAGON | STAR | WEDGE,
}
