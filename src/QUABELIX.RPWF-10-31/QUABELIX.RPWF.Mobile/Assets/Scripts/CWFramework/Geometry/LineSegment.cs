using UnityEngine;

// A straight edge from Start to End. Direction is its unit direction, Normal the unit normal to its left
// (the outside of a clockwise path), Length its length. Null (the default value) stands for "no edge".
public struct LineSegment
{
	public static readonly LineSegment Null = new LineSegment();

	private Vector2 start;
	private Vector2 end;
	private Vector2 direction;
	private float length;
	private bool isValid;

	public LineSegment(Vector2 start, Vector2 end)
	{
		this.start = start;
		this.end = end;
		Vector2 delta = end - start;
		length = delta.magnitude;
		direction = length > 0 ? delta / length : Vector2.zero;
		isValid = true;
	}

	public Vector2 Start { get { return start; } }
	public Vector2 End { get { return end; } }
	public Vector2 Direction { get { return direction; } }
	public Vector2 Normal { get { return new Vector2(-direction.y, direction.x); } }
	public float Length { get { return length; } }
	public bool IsNull { get { return !isValid; } }

	// The point at the given distance from Start, along the segment.
	public Vector2 GetPosition(float distance)
	{
		return start + direction * distance;
	}

	// Where the projection of a point falls on the segment: 0 at Start, 1 at End.
	public float GetParametricCoordinate(Vector2 point)
	{
		if (length <= 0)
			return 0;
		return Vector2.Dot(point - start, direction) / length;
	}
}
