// Stand-in for Futile's "Rix" helpers (outside code, the game's modified fork): RXMath, RXRandom,
// RXUtils and the extension methods the game calls. RXRandom draws from UnityEngine.Random, so one
// seed makes a run repeatable.
using UnityEngine;

public static class RXMath
{
	// The signed shortest turn from `from` to `to`, in (-PI, PI].
	public static float GetRadianDelta(float from, float to)
	{
		float delta = (to - from) % (2 * Mathf.PI);
		if (delta > Mathf.PI)
		{
			delta -= 2 * Mathf.PI;
		}
		else if (delta <= -Mathf.PI)
		{
			delta += 2 * Mathf.PI;
		}
		return delta;
	}

	// The signed shortest turn from `from` to `to`, in (-180, 180].
	public static float GetDegreeDelta(float from, float to)
	{
		float delta = (to - from) % 360;
		if (delta > 180)
		{
			delta -= 360;
		}
		else if (delta <= -180)
		{
			delta += 360;
		}
		return delta;
	}

	public static bool Approximately(this Vector2 a, Vector2 b)
	{
		return Mathf.Approximately(a.x, b.x) && Mathf.Approximately(a.y, b.y);
	}
}

public static class RXRandom
{
	// 0 <= result < max
	public static int Int(int max)
	{
		return max <= 0 ? 0 : Random.Range(0, max);
	}

	// low <= result < high
	public static int Range(int low, int high)
	{
		return high <= low ? low : Random.Range(low, high);
	}

	public static float Range(float low, float high)
	{
		return Random.Range(low, high);
	}

	// 0 <= result <= max
	public static float Float(float max)
	{
		return Random.value * max;
	}

	public static bool Bool()
	{
		return Random.value < 0.5f;
	}
}

public static class RXUtils
{
	// The direction of the vector in degrees, counterclockwise from the x axis, in (-180, 180].
	public static float GetAngle(Vector2 vector)
	{
		return Mathf.Atan2(vector.y, vector.x) * Mathf.Rad2Deg;
	}
}

public static class RXExtensions
{
	public static Rect CloneWithExpansion(this Rect rect, float expansionAmount)
	{
		return new Rect(rect.x - expansionAmount, rect.y - expansionAmount, rect.width + expansionAmount * 2, rect.height + expansionAmount * 2);
	}

	// Writes color with its alpha scaled by alpha (0..255) and the rgb premultiplied by the result.
	public static void ApplyMultipliedAlpha(this Color32 color, ref Color32 target, int alpha)
	{
		byte a = (byte)(color.a * alpha / 255);
		target.r = (byte)(color.r * a / 255);
		target.g = (byte)(color.g * a / 255);
		target.b = (byte)(color.b * a / 255);
		target.a = a;
	}
}
