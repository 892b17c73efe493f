/// <summary>
/// A dense index for each station shape (NONE is 0), for per-shape tables such as the A* heuristics.
/// </summary>
public enum StationTypeIndex
{
	NONE,
	CIRCLE,
	TRIANGLE,
	SQUARE,
	CROSS,
	DIAMOND,
	EGG,
	GEM,
	PENTAGON,
	STAR,
	WEDGE,
}
