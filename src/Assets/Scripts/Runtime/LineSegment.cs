using UnityEngine;

// A straight piece of line from Start to End (a track, an edge of a path or a hull, a railcar's footprint).
// LineSegment.Null (also the default value) stands for "no segment"; setting an end makes it a segment.
public struct LineSegment
{
	public static readonly LineSegment Null = new LineSegment();

	private Vector2 start;
	private Vector2 end;
	private bool isSet;

	public LineSegment(Vector2 start, Vector2 end)
	{
		this.start = start;
		this.end = end;
		this.isSet = true;
	}

	public Vector2 Start
	{
		get
		{
			return start;
		}
		set
		{
			start = value;
			isSet = true;
		}
	}

	public Vector2 End
	{
		get
		{
			return end;
		}
		set
		{
			end = value;
			isSet = true;
		}
	}

	public bool IsNull
	{
		get
		{
			return !isSet;
		}
	}

	// The unit vector from Start to End (zero for a segment of no length).
	public Vector2 Direction
	{
		get
		{
			return (end - start).normalized;
		}
	}

	// The unit vector square to Direction, on its left-hand side: outward on the game's clockwise paths, so that
	// FSolidBrush's negative (INNER) offsets fall inside them.
	public Vector2 Normal
	{
		get
		{
			return -Direction.GetTangent();
		}
	}

	public float Length
	{
		get
		{
			return (end - start).magnitude;
		}
	}

	// The point at the given distance from Start, towards End.
	public Vector2 GetPosition(float distance)
	{
		return start + Direction * distance;
	}

	// Where the point projects on the line through the segment: 0 at Start, 1 at End (not clamped).
	public float GetParametricCoordinate(Vector2 point)
	{
		Vector2 delta = end - start;
		float sqrLength = delta.sqrMagnitude;
		if (sqrLength <= 0.0f)
		{
			return 0.0f;
		}
		return Vector2.Dot(point - start, delta) / sqrLength;
	}

	// The distance from the point to the nearest point of the segment.
	public float GetDistance(Vector2 point)
	{
		float t = Mathf.Clamp01(GetParametricCoordinate(point));
		return (point - (start + (end - start) * t)).magnitude;
	}

		public override string ToString()
	{
		return IsNull ? "[LineSegment: Null]" : string.Format("[LineSegment: Start={0}, End={1}]", start, end);
	}
}
