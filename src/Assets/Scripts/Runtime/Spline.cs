using System.Collections.Generic;
using UnityEngine;

// A smooth curve through or along control points, sampled by a parameter t from 0 (first point) to 1 (last point).
// Casteljau: one Bezier curve of all the control points (it starts and ends on the end points and is pulled towards
// the others). CatmullRom: a curve through every control point.
public class Spline
{
	public enum Type
	{
		Casteljau,
		CatmullRom
	}

	private Type type;
	private bool isClamped;
	private List<Vector2> controlPoints = new List<Vector2>();
	private Vector2[] work;

	// isClamped (CatmullRom only): true, the curve runs from the first control point to the last; false, the first
	// and last control points only shape the ends and the curve runs from the second to the second-last.
	public Spline(Type type = Type.Casteljau, bool isClamped = true)
	{
		this.type = type;
		this.isClamped = isClamped;
	}

	public int ControlPointCount
	{
		get
		{
			return controlPoints.Count;
		}
	}

	public void AddControlPoint(Vector2 point)
	{
		controlPoints.Add(point);
	}

	public Vector2 GetControlPoint(int index)
	{
		return controlPoints[index];
	}

	public void SetControlPoint(int index, Vector2 point)
	{
		controlPoints[index] = point;
	}

	// The point at t (clamped to 0..1).
	public Vector2 GetPointAt(float t)
	{
		int count = controlPoints.Count;
		if (count == 0)
		{
			return Vector2.zero;
		}
		if (count == 1)
		{
			return controlPoints[0];
		}
		t = Mathf.Clamp01(t);
		return type == Type.Casteljau ? GetCasteljauPoint(t) : GetCatmullRomPoint(t);
	}

	// count points evenly spaced in t, from the start of the curve to its end.
	public List<Vector2> GetPoints(int count)
	{
		List<Vector2> points = new List<Vector2>(count);
		for (int i = 0; i < count; ++i)
		{
			points.Add(GetPointAt(count > 1 ? i / (float)(count - 1) : 0.0f));
		}
		return points;
	}

	private Vector2 GetCasteljauPoint(float t)
	{
		int count = controlPoints.Count;
		if (work == null || work.Length < count)
		{
			work = new Vector2[count];
		}
		for (int i = 0; i < count; ++i)
		{
			work[i] = controlPoints[i];
		}
		for (int level = count - 1; level > 0; --level)
		{
			for (int i = 0; i < level; ++i)
			{
				work[i] = work[i] + (work[i + 1] - work[i]) * t;
			}
		}
		return work[0];
	}

	private Vector2 GetCatmullRomPoint(float t)
	{
		int count = controlPoints.Count;
		// The curve's pieces run between the control points first..last.
		int first = isClamped || count < 4 ? 0 : 1;
		int last = isClamped || count < 4 ? count - 1 : count - 2;
		int pieces = last - first;
		float position = t * pieces;
		int piece = Mathf.Min((int)position, pieces - 1);
		float u = position - piece;
		int i1 = first + piece;
		int i2 = i1 + 1;
		Vector2 p1 = controlPoints[i1];
		Vector2 p2 = controlPoints[i2];
		// Beyond the ends, mirror the neighbouring point.
		Vector2 p0 = i1 > 0 ? controlPoints[i1 - 1] : p1 * 2.0f - p2;
		Vector2 p3 = i2 < count - 1 ? controlPoints[i2 + 1] : p2 * 2.0f - p1;
		float u2 = u * u;
		float u3 = u2 * u;
		return 0.5f * ((2.0f * p1) + (p2 - p0) * u + (2.0f * p0 - 5.0f * p1 + 4.0f * p2 - p3) * u2
				+ (3.0f * p1 - p0 - 3.0f * p2 + p3) * u3);
	}
}
