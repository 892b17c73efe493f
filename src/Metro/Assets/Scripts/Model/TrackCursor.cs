using UnityEngine;

// Walks along the rails from a train's head to place its railcars: a position and the direction the train faces.
// Moving by a positive distance goes back along the train (against Direction), a negative one goes forwards.
public class TrackCursor
{
	private TrackPosition position;
	private LineDirection direction;

	public TrackCursor(TrackPosition position, LineDirection direction)
	{
		this.position = position;
		this.direction = direction;
	}

	public TrackCursor(TrackCursor other)
	{
		this.position = other.position;
		this.direction = other.direction;
	}

	public TrackPosition Position
	{
		get { return position; }
	}

	public LineDirection Direction
	{
		get { return direction; }
	}

	// Moves the cursor the given distance along the rails (back along the train when positive) and returns where it
	// ends. A cursor that is on no track starts at masterTrack, the track the railcar runs on. Where the rails end,
	// the cursor goes on past their last point if allowOvershoot is set, and otherwise stops there.
	public TrackPosition Move(float distance, DirectedTrack masterTrack, bool allowOvershoot)
	{
		if (!Start(masterTrack))
		{
			return position;
		}

		float delta = direction == LineDirection.FORWARDS ? -distance : distance;
		position = position.Track.GetPosition(position.TrackDistance + delta);

		if (!allowOvershoot)
		{
			position.TrackDistance = Mathf.Clamp(position.TrackDistance, 0.0f, position.Track.Length);
		}
		return position;
	}

	// Moves the cursor back along the train (forwards if chord is negative) to the first point of the rails that is
	// the given straight-line distance from where it is, as the bogies of a railcar on a curve are. Where the rails
	// end first, the cursor goes on in a straight line past their last point.
	public TrackPosition MoveAlongChord(float chord, DirectedTrack masterTrack)
	{
		if (!Start(masterTrack))
		{
			return position;
		}

		bool backwards = (chord >= 0.0f) == (direction == LineDirection.FORWARDS);
		float radius = Mathf.Abs(chord);
		Vector2 origin = position.Position;
		Track track = position.Track;
		float trackDistance = Mathf.Clamp(position.TrackDistance, 0.0f, track.Length);

		while (true)
		{
			// The part of this track still ahead of the cursor, in the way the cursor walks.
			Vector2 from = track.Line.GetPosition(trackDistance);
			Vector2 to = backwards ? track.Line.Start : track.Line.End;
			float reach = SolveChord(origin, from, to, radius, false);
			if (reach >= 0.0f)
			{
				float along = (to - from).magnitude * reach;
				position = new TrackPosition(track, backwards ? trackDistance - along : trackDistance + along);
				return position;
			}

			Track next = backwards ? track.PreviousTrack : track.NextTrack;
			if (next == null)
			{
				// The rails end: carry on along the last track's line.
				float past = SolveChord(origin, from, to, radius, true);
				float along = (to - from).magnitude * Mathf.Max(past, 0.0f);
				if ((to - from).sqrMagnitude <= 0.0f)
				{
					along = radius - (origin - from).magnitude;
				}
				position = new TrackPosition(track, backwards ? trackDistance - along : trackDistance + along);
				return position;
			}

			track = next;
			trackDistance = backwards ? track.Length : 0.0f;
		}
	}

	private bool Start(DirectedTrack masterTrack)
	{
		if (position.Track != null)
		{
			return true;
		}
		if (masterTrack.Track == null)
		{
			return false;
		}
		position = masterTrack.GetPosition(0.0f);
		direction = masterTrack.Direction;
		return true;
	}

	// Where, as a fraction of the way from "from" to "to", a point first lies at the given distance from the origin,
	// when it starts inside that distance; -1 if it doesn't within the segment (unless beyond is set, for the line
	// past it).
	private static float SolveChord(Vector2 origin, Vector2 from, Vector2 to, float radius, bool beyond)
	{
		Vector2 d = to - from;
		Vector2 f = from - origin;
		float a = Vector2.Dot(d, d);
		if (a <= 0.0f)
		{
			return -1.0f;
		}
		float b = 2.0f * Vector2.Dot(f, d);
		float c = Vector2.Dot(f, f) - radius * radius;
		float discriminant = b * b - 4.0f * a * c;
		if (discriminant < 0.0f)
		{
			return -1.0f;
		}
		float t = (-b + Mathf.Sqrt(discriminant)) / (2.0f * a);
		if (t < 0.0f || (!beyond && t > 1.0f))
		{
			return -1.0f;
		}
		return t;
	}
}
