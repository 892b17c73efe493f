using System.Collections.Generic;
using UnityEngine;

// The plane geometry the paths, brushes and geos are built on.
public static class Geometry
{
	// Where two segments cross. With asLines, the segments are taken as infinite lines (only parallel lines fail).
	public static bool TryLineSegmentIntersection(LineSegment a, LineSegment b, out Vector2 intersection, bool asLines)
	{
		intersection = Vector2.zero;
		Vector2 r = a.End - a.Start;
		Vector2 s = b.End - b.Start;
		float denominator = Cross(r, s);
		if (Mathf.Abs(denominator) < 1e-8f)
			return false;

		Vector2 qp = b.Start - a.Start;
		float t = Cross(qp, s) / denominator;
		float u = Cross(qp, r) / denominator;
		if (!asLines && (t < 0 || t > 1 || u < 0 || u > 1))
			return false;

		intersection = a.Start + r * t;
		return true;
	}

	// The corner between two consecutive edges, pushed out by offset along their normals: where the two offset
	// edges meet. A missing edge (at the ends of an open path) leaves the other edge's end pushed out.
	public static Vector2 GetExtrudedLineSegmentIntersection(LineSegment prev, LineSegment next, float offset)
	{
		if (prev.IsNull && next.IsNull)
			return Vector2.zero;
		if (prev.IsNull)
			return next.Start + next.Normal * offset;
		if (next.IsNull)
			return prev.End + prev.Normal * offset;

		Vector2 prevOffset = prev.Normal * offset;
		Vector2 nextOffset = next.Normal * offset;
		Vector2 intersection;
		if (TryLineSegmentIntersection(new LineSegment(prev.Start + prevOffset, prev.End + prevOffset),
										new LineSegment(next.Start + nextOffset, next.End + nextOffset), out intersection, true))
		{
			return intersection;
		}
		return prev.End + prevOffset;
	}

	// Ear clipping: fills indices with three indices of points per triangle. Fails if the path is not a simple polygon.
	public static bool TriangulateConcavePath(List<Vector2> points, List<int> indices)
	{
		int count = points.Count;
		if (count < 3)
			return false;

		float area = 0;
		for (int i = 0; i < count; i++)
			area += Cross(points[i], points[(i + 1) % count]);
		float winding = area >= 0 ? 1 : -1;

		List<int> remaining = new List<int>(count);
		for (int i = 0; i < count; i++)
			remaining.Add(i);

		int guard = count * count;
		int current = 0;
		while (remaining.Count > 3)
		{
			if (--guard < 0)
				return false;

			int n = remaining.Count;
			int i0 = remaining[(current + n - 1) % n];
			int i1 = remaining[current % n];
			int i2 = remaining[(current + 1) % n];
			Vector2 a = points[i0];
			Vector2 b = points[i1];
			Vector2 c = points[i2];

			float corner = Cross(b - a, c - b) * winding;
			bool isEar = corner > 0;
			for (int j = 0; isEar && j < n; j++)
			{
				int k = remaining[j];
				if (k != i0 && k != i1 && k != i2 && IsPointInTriangle(points[k], a, b, c))
					isEar = false;
			}

			if (isEar || corner == 0)
			{
				if (corner != 0)
				{
					indices.Add(i0);
					indices.Add(i1);
					indices.Add(i2);
				}
				remaining.RemoveAt(current % n);
				current = current % (n - 1);
			}
			else
			{
				current = (current + 1) % n;
			}
		}
		indices.Add(remaining[0]);
		indices.Add(remaining[1]);
		indices.Add(remaining[2]);
		return true;
	}

	// Clips a triangle to a rectangle and adds the clipped area to triangles, three points per triangle.
	public static void ClipTriangle(Vector2 a, Vector2 b, Vector2 c, Rect clipRect, List<Vector2> triangles)
	{
		List<Vector2> polygon = new List<Vector2>(9) { a, b, c };
		polygon = ClipPolygon(polygon, 0, clipRect.xMin, 1);
		polygon = ClipPolygon(polygon, 0, clipRect.xMax, -1);
		polygon = ClipPolygon(polygon, 1, clipRect.yMin, 1);
		polygon = ClipPolygon(polygon, 1, clipRect.yMax, -1);

		for (int i = 1; i < polygon.Count - 1; i++)
		{
			triangles.Add(polygon[0]);
			triangles.Add(polygon[i]);
			triangles.Add(polygon[i + 1]);
		}
	}

	// One pass of Sutherland-Hodgman: keeps the part of the polygon where side * (coordinate - limit) >= 0.
	private static List<Vector2> ClipPolygon(List<Vector2> polygon, int axis, float limit, float side)
	{
		List<Vector2> result = new List<Vector2>(polygon.Count + 2);
		for (int i = 0; i < polygon.Count; i++)
		{
			Vector2 current = polygon[i];
			Vector2 next = polygon[(i + 1) % polygon.Count];
			float dc = side * ((axis == 0 ? current.x : current.y) - limit);
			float dn = side * ((axis == 0 ? next.x : next.y) - limit);
			if (dc >= 0)
				result.Add(current);
			if ((dc >= 0) != (dn >= 0))
				result.Add(current + (next - current) * (dc / (dc - dn)));
		}
		return result;
	}

	// Strictly inside: a point on an edge or corner (a repeated point of the path) doesn't count.
	private static bool IsPointInTriangle(Vector2 p, Vector2 a, Vector2 b, Vector2 c)
	{
		float d0 = Cross(b - a, p - a);
		float d1 = Cross(c - b, p - b);
		float d2 = Cross(a - c, p - c);
		return (d0 > 0 && d1 > 0 && d2 > 0) || (d0 < 0 && d1 < 0 && d2 < 0);
	}

	private static float Cross(Vector2 a, Vector2 b)
	{
		return a.x * b.y - a.y * b.x;
	}
}
