/// <summary>
/// How a city's lines cross water; stored as an int in city files.
/// </summary>
public enum CrossingStyle
{
	Tunnel,
	Bridge,
	RiverBridge,
}
