/// <summary>
/// The kinds of asset a player holds and places. The first ten (None to Ferry) are the counted assets that
/// games loop over and save as a list; city files store these values as ints, and UGC names them.
/// </summary>
public enum AssetType
{
	None,
	Line,
	Locomotive,
	Carriage,
	Interchange,
	Crossing,
	Shinkansen,
	Tram,
	Bridge,
	Ferry,
	Count,
	Station,
	Unknown,
	TunnelCrossing,
}
