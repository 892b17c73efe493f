using System.Collections.Generic;
using UnityEngine;

// A stretch of a link's rails, from StartTrackPosition to EndTrackPosition, that is drawn in its own way: where it
// runs under an obstacle (IsCrossing) or past a station it doesn't serve (IsNearUnconnectedStation). A section that
// was given no end (IsInfinite) runs on to the end of the link. Sections can also be set from bare points
// (StartPosition, EndPosition) where there are no tracks yet, as an obstacle's footprint does.
public class TrackSection
{
	private TrackPosition startTrackPosition;
	private TrackPosition endTrackPosition;
	private Vector2 startPosition;
	private Vector2 endPosition;
	private bool hasEnd;

	public TrackPosition StartTrackPosition
	{
		get
		{
			return startTrackPosition;
		}
		set
		{
			startTrackPosition = value;
			startPosition = value.Position;
		}
	}

	public TrackPosition EndTrackPosition
	{
		get
		{
			return endTrackPosition;
		}
		set
		{
			endTrackPosition = value;
			endPosition = value.Position;
			hasEnd = true;
		}
	}

	public Vector2 StartPosition
	{
		get
		{
			return startPosition;
		}
		set
		{
			startPosition = value;
			startTrackPosition = new TrackPosition(null, 0.0f);
		}
	}

	public Vector2 EndPosition
	{
		get
		{
			return endPosition;
		}
		set
		{
			endPosition = value;
			endTrackPosition = new TrackPosition(null, 0.0f);
			hasEnd = true;
		}
	}

	public bool IsCrossing { get; set; }

	public bool IsNearUnconnectedStation { get; set; }

	public bool IsInfinite
	{
		get { return !hasEnd; }
	}

	// Whether both ends of the section lie on the rails of one link.
	public bool IsValid
	{
		get
		{
			return startTrackPosition.Track != null && hasEnd && endTrackPosition.Track != null
				&& startTrackPosition.Link == endTrackPosition.Link;
		}
	}

	// The length along the rails (or straight between the points when not on rails); infinite without an end.
	public float Length
	{
		get
		{
			if (!hasEnd)
			{
				return float.PositiveInfinity;
			}
			if (IsValid)
			{
				return Mathf.Abs(endTrackPosition.LinkDistance - startTrackPosition.LinkDistance);
			}
			return (endPosition - startPosition).magnitude;
		}
	}

	// The point halfway along the section.
	public Vector2 Center
	{
		get
		{
			if (!hasEnd)
			{
				return startPosition;
			}
			if (IsValid)
			{
				float start = startTrackPosition.LinkDistance;
				float end = endTrackPosition.LinkDistance;
				Link link = startTrackPosition.Link;
				return link.FirstTrack.GetPosition((start + end) * 0.5f).Position;
			}
			return (startPosition + endPosition) * 0.5f;
		}
	}

	// Merges two lists of sections of the same link, each in order along the rails (from the link's end towards its
	// start if reverse is set), into one list in that order where overlapping sections become one.
	public static List<TrackSection> Merge(List<TrackSection> a, List<TrackSection> b, bool reverse)
	{
		List<TrackSection> sorted = new List<TrackSection>(a.Count + b.Count);
		sorted.AddRange(a);
		sorted.AddRange(b);
		sorted.Sort((x, y) => GetOrder(x.startTrackPosition, reverse).CompareTo(GetOrder(y.startTrackPosition, reverse)));

		List<TrackSection> merged = new List<TrackSection>(sorted.Count);
		TrackSection current = null;
		for (int i = 0; i < sorted.Count; ++i)
		{
			TrackSection section = sorted[i];
			if (current != null && (current.IsInfinite
				|| GetOrder(section.startTrackPosition, reverse) <= GetOrder(current.endTrackPosition, reverse)))
			{
				// Overlapping: extend the current section over this one.
				if (section.IsInfinite)
				{
					current.hasEnd = false;
				}
				else if (!current.IsInfinite && GetOrder(section.endTrackPosition, reverse) > GetOrder(current.endTrackPosition, reverse))
				{
					current.EndTrackPosition = section.endTrackPosition;
				}
				current.IsCrossing |= section.IsCrossing;
				current.IsNearUnconnectedStation |= section.IsNearUnconnectedStation;
				continue;
			}

			current = new TrackSection();
			current.StartTrackPosition = section.startTrackPosition;
			if (!section.IsInfinite)
			{
				current.EndTrackPosition = section.endTrackPosition;
			}
			current.IsCrossing = section.IsCrossing;
			current.IsNearUnconnectedStation = section.IsNearUnconnectedStation;
			merged.Add(current);
		}
		return merged;
	}

	private static float GetOrder(TrackPosition position, bool reverse)
	{
		return reverse ? -position.LinkDistance : position.LinkDistance;
	}
}
