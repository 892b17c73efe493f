using UnityEngine;

/// <summary>
/// The first railcar of a train, which drives it: it holds the train's speed and changes it with the acceleration of
/// the train's LocomotiveDefinition, speeding up to the target speed and braking at the same rate, so that it comes to
/// rest at the stop it is heading for.
/// </summary>
public class Locomotive : Railcar
{
	private float speed;
	private AssetType assetType;

	public Locomotive(Train train, int id)
		: base(train, id)
	{
		assetType = train.Definition.Type;
	}

	public Locomotive(Train train, RailcarArchive archive)
		: base(train, archive)
	{
		assetType = train.Definition.Type;
	}

	/// <summary>
	/// The speed along the track, in distance per second of game time.
	/// </summary>
	public float Speed
	{
		get { return speed; }
		set { speed = value; }
	}

	/// <summary>
	/// The distance the train needs to come to rest from its current speed.
	/// </summary>
	public float StoppingDistance
	{
		get { return GetBrakingDistance(0.0f); }
	}

	/// <summary>
	/// The distance the train needs to slow down from its current speed to the given one (0 if it is not faster).
	/// </summary>
	public float GetBrakingDistance(float targetSpeed)
	{
		float acceleration = Acceleration;
		if (speed <= targetSpeed || acceleration <= 0.0f)
		{
			return 0.0f;
		}
		return (speed * speed - targetSpeed * targetSpeed) / (2.0f * acceleration);
	}

	/// <summary>
	/// Changes the speed towards the target speed over the frame's game time. While the train is stopping
	/// (distanceToStop is not negative) the speed never exceeds the one from which it can still come to rest within
	/// that distance.
	/// </summary>
	public void UpdateSpeed(TimeInterval time, float targetSpeed, float distanceToStop)
	{
		float delta = time.ScaledDelta;
		if (delta <= 0.0f)
		{
			return;
		}

		float acceleration = Acceleration;
		if (distanceToStop >= 0.0f)
		{
			float brakingSpeed = Mathf.Sqrt(2.0f * acceleration * distanceToStop);
			if (brakingSpeed < targetSpeed)
			{
				targetSpeed = brakingSpeed;
				if (speed > targetSpeed)
				{
					speed = targetSpeed;
					return;
				}
			}
		}

		if (speed < targetSpeed)
		{
			speed = Mathf.Min(targetSpeed, speed + acceleration * delta);
		}
		else if (speed > targetSpeed)
		{
			speed = Mathf.Max(targetSpeed, speed - acceleration * delta);
		}
	}

	public void Stop()
	{
		speed = 0.0f;
	}

	public override AssetType AssetType
	{
		get { return Train != null ? Train.Definition.Type : assetType; }
	}

	private float Acceleration
	{
		get { return Train.Definition.Acceleration; }
	}
}
