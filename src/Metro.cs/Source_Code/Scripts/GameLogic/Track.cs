using UnityEngine;

// A straight piece of a link's rails. A link lays its path out as a chain of tracks from its start stop to its end
// stop (Link.GenerateTracks), with curved welds made of short tracks where it joins the next link (Link.WeldTracks).
// Start and End mark the track on which a link stop lies (at the track's start or end); trains stop there.
public class Track
{
	// Two points closer than this are the same point of the rails.
	private const float JoinTolerance = 0.01f;

	private static int nextId;

	private Link link;
	private LineSegment line;
	private bool isWeld;
	private int id;
	private Track nextTrack;
	private Track previousTrack;

	public Track(Link link, Vector2 start, Vector2 end, bool isWeld = false)
	{
		this.link = link;
		this.line = new LineSegment(start, end);
		this.isWeld = isWeld;
		this.id = ++nextId;
	}

	public int Id { get { return id; } }

	public Link Link { get { return link; } }

	public LineSegment Line { get { return line; } }

	public float Length { get { return line.Length; } }

	public bool IsWeld { get { return isWeld; } }

	// The link stop at the start of this track, if any.
	public LinkStop Start { get; set; }

	// The link stop at the end of this track, if any.
	public LinkStop End { get; set; }

	// The track that follows this one. Past the last track of its link, the rails run on into the link joined at its
	// end stop, at the track of that link that starts where this one ends.
	public Track NextTrack
	{
		get
		{
			if (nextTrack != null || link == null || link.LastTrack != this)
			{
				return nextTrack;
			}

			LinkConnection connection = link.End.Connection;
			if (connection == null)
			{
				return null;
			}

			LinkStop otherStop = connection.GetOtherStop(link.End);
			if (otherStop == null || otherStop.Link == null || otherStop.Link.Start != otherStop)
			{
				return null;
			}

			for (Track track = otherStop.Link.FirstTrack; track != null; track = track.nextTrack)
			{
				if ((track.line.Start - line.End).sqrMagnitude <= JoinTolerance * JoinTolerance)
				{
					return track;
				}
			}
			return null;
		}
		set
		{
			nextTrack = value;
		}
	}

	// The track before this one. Before the first track of its link, the rails run back into the link joined at its
	// start stop, at the track of that link that ends where this one starts.
	public Track PreviousTrack
	{
		get
		{
			if (previousTrack != null || link == null || link.FirstTrack != this)
			{
				return previousTrack;
			}

			LinkConnection connection = link.Start.Connection;
			if (connection == null)
			{
				return null;
			}

			LinkStop otherStop = connection.GetOtherStop(link.Start);
			if (otherStop == null || otherStop.Link == null || otherStop.Link.End != otherStop)
			{
				return null;
			}

			for (Track track = otherStop.Link.LastTrack; track != null; track = track.previousTrack)
			{
				if ((track.line.End - line.Start).sqrMagnitude <= JoinTolerance * JoinTolerance)
				{
					return track;
				}
			}
			return null;
		}
		set
		{
			previousTrack = value;
		}
	}

	// The position the given distance along the rails from the start of this track (backwards if negative). Past the
	// end of the rails the position lies beyond the last track (TrackDistance outside 0..Length).
	public TrackPosition GetPosition(float distance)
	{
		Track track = this;
		while (distance > track.Length)
		{
			Track next = track.NextTrack;
			if (next == null)
			{
				break;
			}
			distance -= track.Length;
			track = next;
		}
		while (distance < 0.0f)
		{
			Track previous = track.PreviousTrack;
			if (previous == null)
			{
				break;
			}
			track = previous;
			distance += track.Length;
		}
		return new TrackPosition(track, distance);
	}

	// Takes the track out of its link's chain: the link has laid out new tracks.
	public void Remove()
	{
		if (nextTrack != null && nextTrack.previousTrack == this)
		{
			nextTrack.previousTrack = null;
		}
		if (previousTrack != null && previousTrack.nextTrack == this)
		{
			previousTrack.nextTrack = null;
		}
		nextTrack = null;
		previousTrack = null;
		Start = null;
		End = null;
	}

	// The position offset along the rails of the position's own link, stopping at the ends of the link;
	// linkLimitReached tells whether it stopped there.
	public static TrackPosition GetTrackPositionForOffsetLimitedToLink(TrackPosition position, float offset, out bool linkLimitReached)
	{
		linkLimitReached = false;
		Track track = position.Track;
		if (track == null)
		{
			return position;
		}

		float distance = position.TrackDistance + offset;
		while (distance > track.Length)
		{
			if (track.nextTrack == null)
			{
				linkLimitReached = true;
				return new TrackPosition(track, track.Length);
			}
			distance -= track.Length;
			track = track.nextTrack;
		}
		while (distance < 0.0f)
		{
			if (track.previousTrack == null)
			{
				linkLimitReached = true;
				return new TrackPosition(track, 0.0f);
			}
			track = track.previousTrack;
			distance += track.Length;
		}
		return new TrackPosition(track, distance);
	}

	public override string ToString()
	{
		return string.Format("[Track: Id={0}, Line={1}, IsWeld={2}]", id, line, isWeld);
	}
}
