using System.Text;

// Developer overlay: one station's service (shift-tapped in the city), or the crowding of every station.
public class DevStationView : DevView
{
	public static readonly DevStationView Instance = new DevStationView();

	public City City { get; set; }

	public Station Station { get; set; }

	protected override void Describe(StringBuilder text)
	{
		text.AppendLine("STATIONS");
		if (Station != null)
		{
			Describe(text, Station);
			text.AppendLine("Lines: " + Station.LineCount);
			text.AppendLine("Connections: " + Station.ConnectionCount);
			text.AppendLine("Centrality: " + Station.Centrality.ToString("0.00"));
			text.AppendLine("Overcrowding: " + Station.ExpiryTimerCompletion.ToString("0.00"));
			return;
		}

		if (City == null)
		{
			return;
		}

		for (int i = 0; i < City.NumStations; i++)
		{
			Describe(text, City.GetStation(i));
		}
	}

	private static void Describe(StringBuilder text, Station station)
	{
		text.AppendLine(station.Id + " " + station.Type + ": " + station.PeepCount + "/" + station.PeepCapacity);
	}
}
