using UnityEngine;

// Helpers on Vector2 used by the track geometry.
public static class Vector2Extensions
{
	// The vector turned a quarter turn clockwise (same length): the tangent of a clockwise turn starting in this
	// direction (NORTH gives EAST), as the link curves and path corners use it.
	public static Vector2 GetTangent(this Vector2 vector)
	{
		return new Vector2(vector.y, -vector.x);
	}
}
