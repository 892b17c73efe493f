using UnityEngine;

// A value the player drags (the camera zoom and pan, a line button's slide) that is kept between Min and Max with
// some give: while held it may be pulled past its extents, where it resists more the further it goes (at most
// elasticity past them), and once let go it springs back to its extents or to a chosen target.
public class InertialValue
{
	// The fraction of the remaining distance to the target a spring covers per second (exponential approach).
	private const float SpringRate = 12.0f;
	// A spring ends (snapping to its target) when it is this close, relative to the elasticity.
	private const float SpringTolerance = 0.001f;
	// How many of the player's latest moves AverageVelocity averages.
	private const int VelocitySampleCount = 5;

	private enum SpringMode
	{
		None,
		Target,
		Extents,
		Min
	}

	private float min;
	private float max;
	private float elasticity;
	private float rawValue;
	private float springTarget;
	private SpringMode springMode = SpringMode.None;
	// The last changes the player made to the raw value (a ring), for AverageVelocity.
	private float[] moves = new float[VelocitySampleCount];
	private int moveCount;
	private int nextMove;

	public InertialValue(float min, float max, float elasticity)
	{
		this.min = min;
		this.max = max;
		this.elasticity = elasticity;
		this.rawValue = min;
	}

	public float Min
	{
		get
		{
			return min;
		}
		set
		{
			min = value;
		}
	}

	public float Max
	{
		get
		{
			return max;
		}
		set
		{
			max = value;
		}
	}

	// The value as the player has set it, possibly beyond the extents.
	public float RawValue
	{
		get
		{
			return rawValue;
		}
		set
		{
			moves[nextMove] = value - rawValue;
			nextMove = (nextMove + 1) % VelocitySampleCount;
			moveCount = Mathf.Min(moveCount + 1, VelocitySampleCount);
			rawValue = value;
		}
	}

	// How far the player moved the value per move, on average over the latest moves since it was taken hold of
	// (positive towards Max).
	public float AverageVelocity
	{
		get
		{
			float sum = 0.0f;
			for (int i = 0; i < moveCount; i++)
			{
				sum += moves[i];
			}
			return moveCount == 0 ? 0.0f : sum / moveCount;
		}
	}

	// The value to show: the raw value inside the extents; beyond them, pulled back so that it never goes more than
	// the elasticity past them.
	public float ConstrainedValue
	{
		get
		{
			if (rawValue > max)
			{
				return max + Stretch(rawValue - max);
			}
			if (rawValue < min)
			{
				return min - Stretch(min - rawValue);
			}
			return rawValue;
		}
	}

	public bool IsWithinConstraints
	{
		get
		{
			return rawValue >= min && rawValue <= max;
		}
	}

	public bool IsSpringing
	{
		get
		{
			return springMode != SpringMode.None;
		}
	}

	// Moves the target of a spring started with SpringTo (e.g. the gesture centre moving as the zoom changes).
	public float SpringTargetAbsolute
	{
		set
		{
			springTarget = value;
		}
	}

	// The player has taken hold of the value: any spring stops.
	public void Hold()
	{
		springMode = SpringMode.None;
		moveCount = 0;
		nextMove = 0;
	}

	public void SpringTo(float target)
	{
		springTarget = target;
		springMode = SpringMode.Target;
	}

	public void SpringToMin()
	{
		springMode = SpringMode.Min;
	}

	// Springs back inside the extents if the value was pulled beyond them.
	public void SpringBackToExtents()
	{
		springMode = IsWithinConstraints ? SpringMode.None : SpringMode.Extents;
	}

	public void Update(TimeInterval time)
	{
		if (springMode == SpringMode.None)
		{
			return;
		}
		float target = springTarget;
		if (springMode == SpringMode.Min)
		{
			target = min;
		}
		else if (springMode == SpringMode.Extents)
		{
			target = Mathf.Clamp(rawValue, min, max);
		}
		float t = 1.0f - (float)System.Math.Exp(-SpringRate * time.UnsyncedDelta);
		rawValue += (target - rawValue) * t;
		if (Mathf.Abs(target - rawValue) <= SpringTolerance * Mathf.Max(elasticity, 1.0f))
		{
			rawValue = target;
			springMode = SpringMode.None;
		}
	}

	// How far past an extent the constrained value goes for a raw overshoot: the overshoot itself at first, then less
	// and less, never reaching the elasticity.
	private float Stretch(float overshoot)
	{
		if (elasticity <= 0.0f)
		{
			return 0.0f;
		}
		return elasticity * (1.0f - 1.0f / (1.0f + overshoot / elasticity));
	}
}
