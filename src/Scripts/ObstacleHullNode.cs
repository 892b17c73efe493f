using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// A node of the obstacle hull's quadtree: its bounds, and the obstacle triangles and hull lines that touch them.
/// A node holding more than a few triangles splits into four quarters (down to a smallest size), which keep what
/// touches them; the leaves answer whether a point is in an obstacle and where a line crosses the hull lines. A
/// hull line may sit in several leaves: the hull checks each line once a query.
/// </summary>
public class ObstacleHullNode
{
	private const int MAX_TRIANGLES = 8;
	private const float MIN_SIZE = 64.0f;

	private Rect bounds;
	private List<Vector2> triangles = new List<Vector2>();
	private List<int> lineIndices = new List<int>();
	private ObstacleHullNode[] children;

	public ObstacleHullNode(Rect bounds)
	{
		this.bounds = bounds;
	}

	#region Building
	/// <summary>
	/// Takes the triangles (three corners each, in a row) and the hull lines that touch the bounds, and splits.
	/// </summary>
	public void Balance(List<Vector2> triangles, LineSegment[] lines)
	{
		List<int> lineIndices = new List<int>();
		for (int i = 0; i < lines.Length; ++i)
		{
			lineIndices.Add(i);
		}
		Balance(triangles, lines, lineIndices);
	}

	private void Balance(List<Vector2> allTriangles, LineSegment[] lines, List<int> allLineIndices)
	{
		for (int i = 0; i + 2 < allTriangles.Count; i += 3)
		{
			Vector2 a = allTriangles[i];
			Vector2 b = allTriangles[i + 1];
			Vector2 c = allTriangles[i + 2];
			if (Touches(Mathf.Min(a.x, Mathf.Min(b.x, c.x)), Mathf.Min(a.y, Mathf.Min(b.y, c.y)), Mathf.Max(a.x, Mathf.Max(b.x, c.x)), Mathf.Max(a.y, Mathf.Max(b.y, c.y))))
			{
				triangles.Add(a);
				triangles.Add(b);
				triangles.Add(c);
			}
		}
		for (int i = 0; i < allLineIndices.Count; ++i)
		{
			LineSegment line = lines[allLineIndices[i]];
			if (Touches(line))
			{
				lineIndices.Add(allLineIndices[i]);
			}
		}

		if (triangles.Count / 3 > MAX_TRIANGLES && bounds.width > MIN_SIZE && bounds.height > MIN_SIZE)
		{
			float halfWidth = bounds.width * 0.5f;
			float halfHeight = bounds.height * 0.5f;
			children = new ObstacleHullNode[4];
			for (int i = 0; i < 4; ++i)
			{
				children[i] = new ObstacleHullNode(new Rect(bounds.x + (i % 2) * halfWidth, bounds.y + (i / 2) * halfHeight, halfWidth, halfHeight));
				children[i].Balance(triangles, lines, lineIndices);
			}
			triangles.Clear();
			lineIndices.Clear();
		}
	}

	// Whether a box touches the bounds, edges included.
	private bool Touches(float xMin, float yMin, float xMax, float yMax)
	{
		return xMin <= bounds.xMax && xMax >= bounds.xMin && yMin <= bounds.yMax && yMax >= bounds.yMin;
	}

	private bool Touches(LineSegment line)
	{
		return Touches(Mathf.Min(line.Start.x, line.End.x), Mathf.Min(line.Start.y, line.End.y), Mathf.Max(line.Start.x, line.End.x), Mathf.Max(line.Start.y, line.End.y));
	}
	#endregion

	#region Queries
	public bool IsPointInObstacle(Vector2 point)
	{
		if (!Touches(point.x, point.y, point.x, point.y))
		{
			return false;
		}
		if (children != null)
		{
			for (int i = 0; i < children.Length; ++i)
			{
				if (children[i].IsPointInObstacle(point))
				{
					return true;
				}
			}
			return false;
		}
		for (int i = 0; i + 2 < triangles.Count; i += 3)
		{
			if (IsPointInTriangle(point, triangles[i], triangles[i + 1], triangles[i + 2]))
			{
				return true;
			}
		}
		return false;
	}

	public bool DoesCross(LineSegment line, ObstacleHull hull)
	{
		if (!Touches(line))
		{
			return false;
		}
		if (children != null)
		{
			for (int i = 0; i < children.Length; ++i)
			{
				if (children[i].DoesCross(line, hull))
				{
					return true;
				}
			}
			return false;
		}
		for (int i = 0; i < lineIndices.Count; ++i)
		{
			if (hull.DoesLineIntersect(line, lineIndices[i]))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Where along the line (0 at its start, 1 at its end) it first crosses a hull line, going from its end when
	/// reversed; -1 when it crosses none.
	/// </summary>
	public float GetFirstCrossing(LineSegment line, bool reverse, ObstacleHull hull)
	{
		List<float> crossings = GetCrossings(line, hull);
		if (crossings == null)
		{
			return -1.0f;
		}
		return reverse ? crossings[crossings.Count - 1] : crossings[0];
	}

	/// <summary>
	/// Where along the line (0 at its start, 1 at its end) it crosses hull lines, in order; null when it crosses none.
	/// </summary>
	public List<float> GetCrossings(LineSegment line, ObstacleHull hull)
	{
		List<float> crossings = null;
		AddCrossings(line, hull, ref crossings);
		return crossings;
	}

	private void AddCrossings(LineSegment line, ObstacleHull hull, ref List<float> crossings)
	{
		if (!Touches(line))
		{
			return;
		}
		if (children != null)
		{
			for (int i = 0; i < children.Length; ++i)
			{
				children[i].AddCrossings(line, hull, ref crossings);
			}
			return;
		}
		for (int i = 0; i < lineIndices.Count; ++i)
		{
			float crossing = hull.GetLineIntersection(line, lineIndices[i]);
			if (crossing == -1.0f)
			{
				continue;
			}
			if (crossings == null)
			{
				crossings = new List<float>();
			}
			int index = crossings.BinarySearch(crossing);
			crossings.Insert(index < 0 ? ~index : index, crossing);
		}
	}

	private static bool IsPointInTriangle(Vector2 point, Vector2 a, Vector2 b, Vector2 c)
	{
		float ab = (b.x - a.x) * (point.y - a.y) - (b.y - a.y) * (point.x - a.x);
		float bc = (c.x - b.x) * (point.y - b.y) - (c.y - b.y) * (point.x - b.x);
		float ca = (a.x - c.x) * (point.y - c.y) - (a.y - c.y) * (point.x - c.x);
		return (ab >= 0.0f && bc >= 0.0f && ca >= 0.0f) || (ab <= 0.0f && bc <= 0.0f && ca <= 0.0f);
	}
	#endregion

	#region Serialization
	public bool ToStream(BinaryWriter writer)
	{
		writer.Write(bounds.x);
		writer.Write(bounds.y);
		writer.Write(bounds.width);
		writer.Write(bounds.height);
		writer.Write(children != null);
		if (children != null)
		{
			for (int i = 0; i < children.Length; ++i)
			{
				children[i].ToStream(writer);
			}
			return true;
		}
		writer.Write(triangles.Count);
		for (int i = 0; i < triangles.Count; ++i)
		{
			writer.Write(triangles[i].x);
			writer.Write(triangles[i].y);
		}
		writer.Write(lineIndices.Count);
		for (int i = 0; i < lineIndices.Count; ++i)
		{
			writer.Write(lineIndices[i]);
		}
		return true;
	}

	public static ObstacleHullNode FromStream(BinaryReader reader)
	{
		ObstacleHullNode node = new ObstacleHullNode(new Rect(reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle()));
		if (reader.ReadBoolean())
		{
			node.children = new ObstacleHullNode[4];
			for (int i = 0; i < 4; ++i)
			{
				node.children[i] = FromStream(reader);
			}
			return node;
		}
		int pointCount = reader.ReadInt32();
		for (int i = 0; i < pointCount; ++i)
		{
			node.triangles.Add(new Vector2(reader.ReadSingle(), reader.ReadSingle()));
		}
		int lineCount = reader.ReadInt32();
		for (int i = 0; i < lineCount; ++i)
		{
			node.lineIndices.Add(reader.ReadInt32());
		}
		return node;
	}
	#endregion
}
