using UnityEngine;

/// <summary>
/// Joins the stops of two links of a line at a station, so that trains run on from one link to the other.
/// A connection is reciprocal when both stops hold it as their connection; otherwise the second stop holds it as an
/// inbound connection (the link beyond is not yet, or no longer, live) and the first stop's link lays the whole weld.
/// Each side has a weld: the segment from the point where its link's rails stop short of the station, pointing
/// towards the station, from which the curve joining the two links is made.
/// </summary>
public class LinkConnection
{
	private LinkStop[] stops = new LinkStop[2];
	private LineSegment[] welds = new LineSegment[2];

	public LinkConnection(LinkStop stop, LinkStop otherStop)
	{
		stops[0] = stop;
		stops[1] = otherStop;
		welds[0] = LineSegment.Null;
		welds[1] = LineSegment.Null;
		IsContinuous = true;
	}

	/// <summary>
	/// Joins the end of inLink to the start of outLink at the station they share, both ways.
	/// </summary>
	public static LinkConnection Connect(Link inLink, Link outLink)
	{
		LinkStop inStop = inLink.End;
		LinkStop outStop = outLink.Start;

		if (inStop.Station != outStop.Station)
		{
			// The links run the other way round.
			if (inLink.Start.Station != null && inLink.Start.Station == outLink.End.Station)
			{
				inStop = inLink.Start;
				outStop = outLink.End;
			}
		}

		LinkConnection connection = new LinkConnection(inStop, outStop);
		inStop.Connection = connection;
		outStop.Connection = connection;
		return connection;
	}

	/// <summary>
	/// Whether trains run through the connection (false where a line ends in a terminator).
	/// </summary>
	public bool IsContinuous { get; set; }

	public bool IsReciprocal
	{
		get { return stops[0].Connection == this && stops[1].Connection == this; }
	}

	public LinkStop GetOtherStop(LinkStop stop)
	{
		if (stop == stops[0])
		{
			return stops[1];
		}
		if (stop == stops[1])
		{
			return stops[0];
		}
		return null;
	}

	public void SetWeld(LinkStop stop, LineSegment weld)
	{
		int index = IndexOf(stop);
		if (index >= 0)
		{
			welds[index] = weld;
		}
	}

	public LineSegment GetWeld(LinkStop stop)
	{
		int index = IndexOf(stop);
		return index >= 0 ? welds[index] : LineSegment.Null;
	}

	/// <summary>
	/// The curve joining the two links, from the given stop's weld to the other stop's weld; null while either link
	/// has not laid its weld.
	/// </summary>
	public Spline GetWeldSpline(LinkStop stop)
	{
		LineSegment from = GetWeld(stop);
		LineSegment to = GetWeld(GetOtherStop(stop));
		if (from.IsNull || to.IsNull)
		{
			return null;
		}

		Spline spline = new Spline(Spline.Type.Casteljau);
		spline.AddControlPoint(from.Start);
		spline.AddControlPoint(from.End);
		spline.AddControlPoint(to.End);
		spline.AddControlPoint(to.Start);
		return spline;
	}

	/// <summary>
	/// How far from the station the links' rails stop to make room for the weld: none where the two links run
	/// straight on at the same platform, more the sharper the turn between them.
	/// </summary>
	public float WeldRadius
	{
		get
		{
			LinkStop a = stops[0];
			LinkStop b = stops[1];
			if (a.Direction == CardinalDirection.NONE || b.Direction == CardinalDirection.NONE)
			{
				return 0.0f;
			}

			// 0 when the links run straight on, up to 4 when the second link leaves the way the first arrived.
			int turn = Direction.Difference(a.Direction, Direction.Opposite(b.Direction));
			if (turn == 0)
			{
				bool samePlatform = (a.PlatformPosition - b.PlatformPosition).sqrMagnitude < 0.01f;
				return samePlatform ? 0.0f : Line.LineWidth * 2.0f;
			}
			return Line.LineWidth * (1.0f + turn * 0.5f);
		}
	}

	/// <summary>
	/// Takes the connection off both its stops.
	/// </summary>
	public void Release()
	{
		for (int i = 0; i < stops.Length; i++)
		{
			if (stops[i].Link != null)
			{
				stops[i].RemoveConnection(this);
			}
		}
	}

	private int IndexOf(LinkStop stop)
	{
		if (stop == stops[0])
		{
			return 0;
		}
		if (stop == stops[1])
		{
			return 1;
		}
		return -1;
	}
}
