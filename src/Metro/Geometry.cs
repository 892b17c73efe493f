using System.Collections.Generic;
using UnityEngine;

namespace Metro
{
	// The plane geometry of the map: distances to segments, intersections of segments, lines and circles, the
	// outlines of extruded paths, and the triangulation and clipping of polygons.
	public static class Geometry
	{
		// The intersections of a circle with a line segment, in order along the segment (at most two).
		public struct CircleLineIntersection
		{
			public int count;
			private Vector2 first;
			private Vector2 second;

			public CircleLineIntersection(int count, Vector2 first, Vector2 second)
			{
				this.count = count;
				this.first = first;
				this.second = second;
			}

			public Vector2 GetIntersection(int index)
			{
				return index == 0 ? first : second;
			}
		}

		private const float Epsilon = 1e-6f;

		// The perpendicular of a direction, a quarter turn clockwise.
		public static Vector2 Bisector(Vector2 direction)
		{
			return direction.GetTangent();
		}

		// Where on the segment the point is closest: 0 at Start, 1 at End.
		public static float GetClosestPointOnLineSegment(LineSegment line, Vector2 point)
		{
			return Mathf.Clamp01(line.GetParametricCoordinate(point));
		}

		public static float GetSquaredDistance(LineSegment line, Vector2 point)
		{
			float t = GetClosestPointOnLineSegment(line, point);
			Vector2 closest = line.Start + (line.End - line.Start) * t;
			return (point - closest).sqrMagnitude;
		}

		public static float GetDistance(LineSegment line, Vector2 point)
		{
			return Mathf.Sqrt(GetSquaredDistance(line, point));
		}

		// The shortest distance between two segments (0 where they cross).
		public static float GetDistance(LineSegment a, LineSegment b)
		{
			Vector2 intersection;
			if (TryLineSegmentIntersection(a, b, out intersection, false))
			{
				return 0.0f;
			}
			float squared = Mathf.Min(Mathf.Min(GetSquaredDistance(a, b.Start), GetSquaredDistance(a, b.End)),
					Mathf.Min(GetSquaredDistance(b, a.Start), GetSquaredDistance(b, a.End)));
			return Mathf.Sqrt(squared);
		}

		// Where two segments cross. With asLines, the segments stand for the whole lines through them, so any two
		// lines that are not parallel meet.
		public static bool TryLineSegmentIntersection(LineSegment a, LineSegment b, out Vector2 intersection, bool asLines)
		{
			Vector2 r = a.End - a.Start;
			Vector2 s = b.End - b.Start;
			float denominator = Cross(r, s);
			if (Mathf.Abs(denominator) < Epsilon)
			{
				intersection = Vector2.zero;
				return false;
			}
			Vector2 delta = b.Start - a.Start;
			float t = Cross(delta, s) / denominator;
			float u = Cross(delta, r) / denominator;
			intersection = a.Start + r * t;
			if (asLines)
			{
				return true;
			}
			return t >= -Epsilon && t <= 1.0f + Epsilon && u >= -Epsilon && u <= 1.0f + Epsilon;
		}

		// Where the line from startPosition in startDirection meets the line from endPosition in endDirection.
		public static bool TryLineIntersection(Vector2 startPosition, CardinalDirection startDirection,
				Vector2 endPosition, CardinalDirection endDirection, out Vector2 intersection)
		{
			return TryLineSegmentIntersection(
					new LineSegment(startPosition, startPosition + Direction.ToVector(startDirection)),
					new LineSegment(endPosition, endPosition + Direction.ToVector(endDirection)),
					out intersection, true);
		}

		// A corner of the outline of a path widened by offset (along the segments' normals): where the offset
		// previous edge meets the offset next edge. At an end of the path (a null edge), or where the edges run
		// straight on, the offset end point itself.
		public static Vector2 GetExtrudedLineSegmentIntersection(LineSegment previous, LineSegment next, float offset)
		{
			if (previous.IsNull && next.IsNull)
			{
				return Vector2.zero;
			}
			if (previous.IsNull)
			{
				return next.Start + next.Normal * offset;
			}
			if (next.IsNull)
			{
				return previous.End + previous.Normal * offset;
			}
			Vector2 previousOffset = previous.Normal * offset;
			Vector2 nextOffset = next.Normal * offset;
			Vector2 intersection;
			if (TryLineSegmentIntersection(new LineSegment(previous.Start + previousOffset, previous.End + previousOffset),
					new LineSegment(next.Start + nextOffset, next.End + nextOffset), out intersection, true))
			{
				return intersection;
			}
			return previous.End + previousOffset;
		}

		// Where a circle's outline crosses a segment, in order from the segment's Start.
		public static CircleLineIntersection TryCircleLineSegmentIntersection(Circle circle, LineSegment line)
		{
			Vector2 d = line.End - line.Start;
			Vector2 f = line.Start - circle.Origin;
			float a = Vector2.Dot(d, d);
			if (a < Epsilon)
			{
				return new CircleLineIntersection(0, Vector2.zero, Vector2.zero);
			}
			float b = 2.0f * Vector2.Dot(f, d);
			float c = Vector2.Dot(f, f) - circle.Radius * circle.Radius;
			float discriminant = b * b - 4.0f * a * c;
			if (discriminant < 0.0f)
			{
				return new CircleLineIntersection(0, Vector2.zero, Vector2.zero);
			}
			float root = Mathf.Sqrt(discriminant);
			float t0 = (-b - root) / (2.0f * a);
			float t1 = (-b + root) / (2.0f * a);
			int count = 0;
			Vector2 first = Vector2.zero;
			Vector2 second = Vector2.zero;
			if (t0 >= 0.0f && t0 <= 1.0f)
			{
				first = line.Start + d * t0;
				count++;
			}
			if (t1 >= 0.0f && t1 <= 1.0f && (count == 0 || t1 > t0))
			{
				if (count == 0)
				{
					first = line.Start + d * t1;
				}
				else
				{
					second = line.Start + d * t1;
				}
				count++;
			}
			return new CircleLineIntersection(count, first, second);
		}

		// Splits a simple polygon (convex or not, either winding) into triangles by cutting off ears; adds three
		// indices into points per triangle. False if the polygon cannot be triangulated (e.g. it crosses itself).
		public static bool TriangulateConcavePath(List<Vector2> points, List<int> indices)
		{
			int count = points.Count;
			if (count < 3)
			{
				return false;
			}
			float area = 0.0f;
			for (int i = 0; i < count; ++i)
			{
				area += Cross(points[i], points[(i + 1) % count]);
			}
			float winding = area >= 0.0f ? 1.0f : -1.0f;

			List<int> remaining = new List<int>(count);
			for (int i = 0; i < count; ++i)
			{
				remaining.Add(i);
			}
			int guard = 2 * count;
			int index = 0;
			while (remaining.Count > 3)
			{
				if (guard-- <= 0)
				{
					return false;
				}
				int n = remaining.Count;
				bool foundEar = false;
				for (int k = 0; k < n; ++k)
				{
					int i = (index + k) % n;
					int prev = remaining[(i + n - 1) % n];
					int current = remaining[i];
					int next = remaining[(i + 1) % n];
					if (IsEar(points, remaining, prev, current, next, winding))
					{
						indices.Add(prev);
						indices.Add(current);
						indices.Add(next);
						remaining.RemoveAt(i);
						index = i % remaining.Count;
						foundEar = true;
						break;
					}
				}
				if (!foundEar)
				{
					// Every simple polygon has an ear: none here means a corner of no width is left (points that
					// coincide or nearly so, as arcs joined end to end give). Cut it off; it covers nothing.
					int flat = FlattestCorner(points, remaining);
					if (flat < 0)
					{
						return false;
					}
					remaining.RemoveAt(flat);
					index = flat % remaining.Count;
				}
				guard = 2 * count;
			}
			indices.Add(remaining[0]);
			indices.Add(remaining[1]);
			indices.Add(remaining[2]);
			return true;
		}

		// Clips a triangle to a rectangle and adds the part inside as triangles (three points each) to output.
		public static void ClipTriangle(Vector2 a, Vector2 b, Vector2 c, Rect clipRect, List<Vector2> output)
		{
			List<Vector2> polygon = new List<Vector2>(7) { a, b, c };
			polygon = ClipPolygon(polygon, 0, clipRect.xMin, 1.0f);
			polygon = ClipPolygon(polygon, 0, clipRect.xMax, -1.0f);
			polygon = ClipPolygon(polygon, 1, clipRect.yMin, 1.0f);
			polygon = ClipPolygon(polygon, 1, clipRect.yMax, -1.0f);
			for (int i = 1; i + 1 < polygon.Count; ++i)
			{
				output.Add(polygon[0]);
				output.Add(polygon[i]);
				output.Add(polygon[i + 1]);
			}
		}

		private static float Cross(Vector2 a, Vector2 b)
		{
			return a.x * b.y - a.y * b.x;
		}

		// The corner of remaining whose triangle has (next to) no area beside its longest side, or -1 if none.
		private static int FlattestCorner(List<Vector2> points, List<int> remaining)
		{
			int n = remaining.Count;
			int flattest = -1;
			float least = 1e-5f;
			for (int i = 0; i < n; ++i)
			{
				Vector2 a = points[remaining[(i + n - 1) % n]];
				Vector2 b = points[remaining[i]];
				Vector2 c = points[remaining[(i + 1) % n]];
				float longest = Mathf.Max((b - a).sqrMagnitude, Mathf.Max((c - b).sqrMagnitude, (a - c).sqrMagnitude));
				float flatness = longest > 0.0f ? Mathf.Abs(Cross(b - a, c - b)) / longest : 0.0f;
				if (flatness <= least)
				{
					least = flatness;
					flattest = i;
				}
			}
			return flattest;
		}

		private static bool IsEar(List<Vector2> points, List<int> remaining, int prev, int current, int next, float winding)
		{
			Vector2 a = points[prev];
			Vector2 b = points[current];
			Vector2 c = points[next];
			if (Cross(b - a, c - b) * winding <= Epsilon)
			{
				// A reflex or flat corner.
				return false;
			}
			for (int i = 0; i < remaining.Count; ++i)
			{
				int other = remaining[i];
				if (other == prev || other == current || other == next)
				{
					continue;
				}
				Vector2 p = points[other];
				if (p == a || p == b || p == c)
				{
					continue;
				}
				if (Cross(b - a, p - a) * winding >= 0.0f && Cross(c - b, p - b) * winding >= 0.0f
						&& Cross(a - c, p - c) * winding >= 0.0f)
				{
					return false;
				}
			}
			return true;
		}

		// Keeps the part of a polygon on one side of an axis-aligned line: where coordinate axis (0 = x, 1 = y) is
		// at least (side 1) or at most (side -1) the given value.
		private static List<Vector2> ClipPolygon(List<Vector2> polygon, int axis, float value, float side)
		{
			List<Vector2> result = new List<Vector2>(polygon.Count + 1);
			int count = polygon.Count;
			for (int i = 0; i < count; ++i)
			{
				Vector2 current = polygon[i];
				Vector2 previous = polygon[(i + count - 1) % count];
				float currentDistance = ((axis == 0 ? current.x : current.y) - value) * side;
				float previousDistance = ((axis == 0 ? previous.x : previous.y) - value) * side;
				if (currentDistance >= 0.0f)
				{
					if (previousDistance < 0.0f)
					{
						AddDistinct(result, previous + (current - previous) * (previousDistance / (previousDistance - currentDistance)));
					}
					AddDistinct(result, current);
				}
				else if (previousDistance >= 0.0f)
				{
					AddDistinct(result, previous + (current - previous) * (previousDistance / (previousDistance - currentDistance)));
				}
			}
			if (result.Count > 1 && result[0] == result[result.Count - 1])
			{
				result.RemoveAt(result.Count - 1);
			}
			return result;
		}

		// Adds a point unless it repeats the last one (a corner lying on the clipping line).
		private static void AddDistinct(List<Vector2> points, Vector2 point)
		{
			if (points.Count == 0 || points[points.Count - 1] != point)
			{
				points.Add(point);
			}
		}
	}
}
