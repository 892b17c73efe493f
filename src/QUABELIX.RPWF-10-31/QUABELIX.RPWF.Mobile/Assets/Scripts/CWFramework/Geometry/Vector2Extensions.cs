using UnityEngine;

public static class Vector2Extensions
{
	// The vector turned a quarter clockwise (to the right of its direction), as FPath.AddCorner and the
	// links' curves use it: the centre of a corner turning right lies on this side.
	public static Vector2 GetTangent(this Vector2 v)
	{
		return new Vector2(v.y, -v.x);
	}

	// The vector turned counter-clockwise by the given degrees (a node's clockwise rotation is undone with -rotation).
	public static Vector2 GetRotatedVector(this Vector2 v, float degrees)
	{
		float radians = degrees * Mathf.Deg2Rad;
		float cos = Mathf.Cos(radians);
		float sin = Mathf.Sin(radians);
		return new Vector2(v.x * cos - v.y * sin, v.x * sin + v.y * cos);
	}
}
