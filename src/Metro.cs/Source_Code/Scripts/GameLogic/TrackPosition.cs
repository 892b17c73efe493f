using UnityEngine;

// A point on the rails: a track and a distance along it from the track's start.
public struct TrackPosition
{
	// Distances along the rails closer than this are the same position.
	private const float Tolerance = 0.01f;

	private Track track;
	private float trackDistance;

	public TrackPosition(Track track, float trackDistance)
	{
		this.track = track;
		this.trackDistance = trackDistance;
	}

	// The position on the track nearest to the given point.
	public TrackPosition(Track track, Vector2 position)
	{
		this.track = track;
		this.trackDistance = track == null ? 0.0f : track.Line.GetParametricCoordinate(position) * track.Length;
	}

	public Track Track
	{
		get { return track; }
		set { track = value; }
	}

	public float TrackDistance
	{
		get { return trackDistance; }
		set { trackDistance = value; }
	}

	public Vector2 Position
	{
		get { return track == null ? Vector2.zero : track.Line.GetPosition(trackDistance); }
	}

	public Link Link
	{
		get { return track == null ? null : track.Link; }
	}

	// The metro line whose rails the position is on.
	public Line Line
	{
		get { return track == null ? null : track.Link.Line; }
	}

	// The distance along the rails from the start of the link's first track.
	public float LinkDistance
	{
		get
		{
			if (track == null)
			{
				return 0.0f;
			}

			float distance = trackDistance;
			Link link = track.Link;
			for (Track other = link.FirstTrack; other != null && other != track; other = other == link.LastTrack ? null : other.NextTrack)
			{
				distance += other.Length;
			}
			return distance;
		}
	}

	// The first link stop ahead of this position on its link, towards the link's end, and the distance to it along
	// the rails; null (and a distance of -1) if there is none.
	public LinkStop GetNextStop(out float distance)
	{
		distance = -1.0f;
		if (track == null)
		{
			return null;
		}

		if (track.Start != null && trackDistance < 0.0f)
		{
			distance = -trackDistance;
			return track.Start;
		}
		if (track.End != null && trackDistance < track.Length)
		{
			distance = track.Length - trackDistance;
			return track.End;
		}

		Link link = track.Link;
		float travelled = track.Length - trackDistance;
		for (Track next = track == link.LastTrack ? null : track.NextTrack; next != null; next = next == link.LastTrack ? null : next.NextTrack)
		{
			if (next.Start != null)
			{
				distance = travelled;
				return next.Start;
			}
			if (next.End != null)
			{
				distance = travelled + next.Length;
				return next.End;
			}
			travelled += next.Length;
		}
		return null;
	}

	// The first link stop ahead of this position on its link, towards the link's start, and the distance to it along
	// the rails; null (and a distance of -1) if there is none.
	public LinkStop GetPreviousStop(out float distance)
	{
		distance = -1.0f;
		if (track == null)
		{
			return null;
		}

		if (track.End != null && trackDistance > track.Length)
		{
			distance = trackDistance - track.Length;
			return track.End;
		}
		if (track.Start != null && trackDistance > 0.0f)
		{
			distance = trackDistance;
			return track.Start;
		}

		Link link = track.Link;
		float travelled = trackDistance;
		for (Track previous = track == link.FirstTrack ? null : track.PreviousTrack; previous != null; previous = previous == link.FirstTrack ? null : previous.PreviousTrack)
		{
			if (previous.End != null)
			{
				distance = travelled;
				return previous.End;
			}
			if (previous.Start != null)
			{
				distance = travelled + previous.Length;
				return previous.Start;
			}
			travelled += previous.Length;
		}
		return null;
	}

	// Whether the two positions are the same point of the same link's rails (the end of one track is the start
	// of the next).
	public bool Approximately(TrackPosition other)
	{
		if (track == null || other.track == null)
		{
			return track == other.track;
		}
		if (track == other.track)
		{
			return Mathf.Abs(trackDistance - other.trackDistance) <= Tolerance;
		}
		return track.Link == other.track.Link && Mathf.Abs(LinkDistance - other.LinkDistance) <= Tolerance;
	}

	public static bool operator ==(TrackPosition a, TrackPosition b)
	{
		return a.Approximately(b);
	}

	public static bool operator !=(TrackPosition a, TrackPosition b)
	{
		return !a.Approximately(b);
	}

	public override bool Equals(object obj)
	{
		return obj is TrackPosition && Approximately((TrackPosition)obj);
	}

	public override int GetHashCode()
	{
		return track == null ? 0 : track.Link == null ? track.Id : track.Link.Id;
	}

	public override string ToString()
	{
		return string.Format("[TrackPosition: Track={0}, TrackDistance={1}]", track, trackDistance);
	}
}
