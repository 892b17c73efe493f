using System.Text;

// Developer overlay: the route of one peep (tapped in the city) and the city's peep count.
public class DevPathfindView : DevView
{
	public static readonly DevPathfindView Instance = new DevPathfindView();

	public City City { get; set; }

	public Peep Peep { get; private set; }

	public void DebugPeep(Peep peep)
	{
		Peep = peep;
	}

	public void RemoveDebugging()
	{
		Peep = null;
	}

	protected override void Describe(StringBuilder text)
	{
		text.AppendLine("PATHFIND");
		if (Peep == null)
		{
			text.AppendLine("Tap a passenger");
			return;
		}

		text.AppendLine(Peep.ToString());
		text.AppendLine("Id: " + Peep.Id);
		AStarSearchResult path = Peep.CurrentPath;
		text.AppendLine("Path found: " + path.didReachGoal);
		text.AppendLine("Stations to destination: " + path.StationsUntilDestinationCount);
		text.AppendLine("Stations to disembark: " + path.StationsUntilDisembarkCount);
		text.AppendLine("Transfers: " + Peep.NumTransfers);
		text.AppendLine("Stations visited: " + Peep.VisitedStationsCount);
		text.AppendLine("Distance travelled: " + Peep.DistanceTravelled.ToString("0.0"));
		if (City != null)
		{
			text.AppendLine("Waiting: " + Peep.TotalWaitTime(City.Clock.Time).ToString("0.0"));
		}
	}
}
