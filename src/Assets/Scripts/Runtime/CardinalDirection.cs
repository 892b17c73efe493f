// The eight compass directions, clockwise from north (the arithmetic in Direction.cs relies on this order),
// and NONE for no direction.
public enum CardinalDirection
{
	NORTH,
	NORTHEAST,
	EAST,
	SOUTHEAST,
	SOUTH,
	SOUTHWEST,
	WEST,
	NORTHWEST,
	NONE,
}
