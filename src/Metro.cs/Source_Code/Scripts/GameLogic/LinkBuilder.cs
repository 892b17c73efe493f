using System.Collections.Generic;
using UnityEngine;

// Lays out a link each time one of its stops changes station or position (Link.Configure): the octilinear
// direction in which the link leaves each end (straight, or with one 45 degree turn), the platform it takes at each
// station, and whether it may cross an obstacle. Raises NoPlatformAvailable where a station has no free platform in
// the link's direction and NoCrossing where the link would cross an obstacle with no crossing left. Returns false
// when the link cannot be made to its stations as they are (a stop just set to a station is then taken off it).
public class LinkBuilder
{
	// How far off an octilinear direction two ends may lie and still be joined by a straight link.
	private const float StraightTolerance = 0.001f;

	// The cost of a layout that finds no free platform at a station.
	private const int NoPlatformCost = 100;

	private static LinkBuilder instance;

	public static LinkBuilder Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new LinkBuilder();
			}
			return instance;
		}
	}

	public bool ConfigureLink(Link link)
	{
		LinkStop start = link.Start;
		LinkStop end = link.End;

		// Until both ends have a place there is nothing to lay out.
		if (!start.IsPositionInitialized || !end.IsPositionInitialized)
		{
			return true;
		}

		ConfigureDirections(link);

		for (int i = 0; i < (int)StopIndex.COUNT; ++i)
		{
			LinkStop stop = link.GetStop(i);
			if (!ConfigurePlatform(stop))
			{
				link.AddError(new NoPlatformAvailable(stop.Station));
				return false;
			}
		}

		return ConfigureCrossing(link);
	}

	// Chooses the directions of the two ends. The link leaves its start in the octilinear direction nearest to its
	// end, or in the next one round towards it, and turns 45 degrees to the other on the way. A layout the link
	// already has is kept while it still fits, so that the link doesn't flip as its end is dragged; otherwise the
	// layout that runs on most smoothly from the neighbouring links of the line and finds free platforms is chosen.
	private void ConfigureDirections(Link link)
	{
		LinkStop start = link.Start;
		LinkStop end = link.End;
		Vector2 delta = end.Position - start.Position;
		if (delta.sqrMagnitude <= 0.0f)
		{
			return;
		}

		CardinalDirection nearest = Direction.FromVector(delta);
		Vector2 nearestVector = Direction.ToVector(nearest);
		float side = nearestVector.x * delta.y - nearestVector.y * delta.x;

		List<LinkStopConfiguration[]> layouts = new List<LinkStopConfiguration[]>(2);
		if (Mathf.Abs(side) <= StraightTolerance * delta.magnitude)
		{
			layouts.Add(CreateLayout(nearest, Direction.Opposite(nearest)));
		}
		else
		{
			// The next direction round towards the end (counter-clockwise when it lies to the left).
			CardinalDirection next = Direction.Rotate(nearest, side > 0.0f ? -1 : 1);
			layouts.Add(CreateLayout(nearest, Direction.Opposite(next)));
			layouts.Add(CreateLayout(next, Direction.Opposite(nearest)));
		}

		LinkStopConfiguration[] chosen = null;
		for (int i = 0; i < layouts.Count; ++i)
		{
			if (layouts[i][0].Direction == start.Direction && layouts[i][1].Direction == end.Direction)
			{
				chosen = layouts[i];
				break;
			}
		}

		if (chosen == null)
		{
			int bestCost = 0;
			for (int i = 0; i < layouts.Count; ++i)
			{
				int cost = GetCost(start, layouts[i][0].Direction) + GetCost(end, layouts[i][1].Direction);
				if (chosen == null || cost < bestCost)
				{
					chosen = layouts[i];
					bestCost = cost;
				}
			}
		}

		start.Direction = chosen[0].Direction;
		end.Direction = chosen[1].Direction;
	}

	private static LinkStopConfiguration[] CreateLayout(CardinalDirection startDirection, CardinalDirection endDirection)
	{
		return new LinkStopConfiguration[] { new LinkStopConfiguration(startDirection, 0), new LinkStopConfiguration(endDirection, 0) };
	}

	// How badly leaving the stop's station in the given direction fits: the turn from the neighbouring link of the
	// line that arrives there (0 straight on, 4 back the way it came), and whether the station has a platform free.
	private static int GetCost(LinkStop stop, CardinalDirection direction)
	{
		int cost = 0;

		LinkStop neighbour = GetNeighbour(stop);
		if (neighbour != null && neighbour.Direction != CardinalDirection.NONE)
		{
			cost += Direction.Difference(direction, Direction.Opposite(neighbour.Direction));
		}

		if (stop.Station != null && stop.Station.GetAvailablePlatforms(stop, direction).Count == 0)
		{
			cost += NoPlatformCost;
		}

		return cost;
	}

	// The stop of the line's other link joined to this stop, if any.
	private static LinkStop GetNeighbour(LinkStop stop)
	{
		if (stop.ConnectedStop != null)
		{
			return stop.ConnectedStop;
		}
		for (int i = 0; i < stop.InboundConnectionCount; ++i)
		{
			LinkStop other = stop.GetInboundConnection(i).GetOtherStop(stop);
			if (other != null && other.Link != null && !(other.Link is Terminator))
			{
				return other;
			}
		}
		return null;
	}

	// Gives a stop at a station a free platform in its direction, keeping the one it has while that stays free.
	// A stop that is at no station lies on the line's own centre.
	private static bool ConfigurePlatform(LinkStop stop)
	{
		Station station = stop.Station;
		if (station == null)
		{
			stop.Platform = 0;
			return true;
		}

		if (stop.IsPlatformInitialized && station.IsPlatformAvailable(stop, stop.Direction, stop.Platform))
		{
			return true;
		}

		List<int> platforms = station.GetAvailablePlatforms(stop, stop.Direction);
		if (platforms.Count == 0)
		{
			return false;
		}

		stop.Platform = platforms[0];
		return true;
	}

	// A link that crosses an obstacle needs a crossing. Without one, the link shows a NoCrossing error where it
	// meets the obstacle; it may still follow the player's finger, but not be joined to stations at both ends.
	private static bool ConfigureCrossing(Link link)
	{
		Vector2 crossingStart;
		if (!link.Line.City.GetFirstCrossing(link.Footprint, link.IsReversed, out crossingStart))
		{
			link.ReleaseCrossing();
			link.RemoveError(NoCrossing.Type);
			return true;
		}

		if (link.ReserveCrossing())
		{
			link.RemoveError(NoCrossing.Type);
			return true;
		}

		link.AddError(new NoCrossing(crossingStart));
		return link.Start.Station == null || link.End.Station == null;
	}
}
