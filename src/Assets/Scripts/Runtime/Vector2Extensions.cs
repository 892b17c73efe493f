using UnityEngine;

// Helpers on Vector2 used by the track geometry and the views.
public static class Vector2Extensions
{
	// The vector turned a quarter turn clockwise (same length): the tangent of a clockwise turn starting in this
	// direction (NORTH gives EAST), as the link curves and path corners use it.
	public static Vector2 GetTangent(this Vector2 vector)
	{
		return new Vector2(vector.y, -vector.x);
	}

	// The vector turned counterclockwise by the given degrees (so GetRotatedVector(-node.rotation) turns a local
	// offset the way a Futile node rotated by node.rotation, clockwise, turns its children).
	public static Vector2 GetRotatedVector(this Vector2 vector, float degrees)
	{
		float radians = degrees * Mathf.PI / 180.0f;
		float cos = Mathf.Cos(radians);
		float sin = Mathf.Sin(radians);
		return new Vector2(vector.x * cos - vector.y * sin, vector.x * sin + vector.y * cos);
	}
}
