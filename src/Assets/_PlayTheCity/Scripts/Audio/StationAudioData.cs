/// <summary>
/// A station of the line an AudioEvent is about (AudioEvent.GetStation), with its index along the line from its
/// first station, or -1 for a station the line is leaving (and for the placeholder, whose Station is null).
/// </summary>
public struct StationAudioData
{
	public StationAudioData(Station station, int index)
	{
		Station = station;
		Index = index;
	}

	public Station Station { get; private set; }

	public int Index { get; private set; }
}
