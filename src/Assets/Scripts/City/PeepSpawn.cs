/// <summary>
/// A passenger due to appear at a station at a given hour of the game. The station schedules the appearance sound a
/// little ahead (AudioScheduleTime, within the audio latency) and adds the passenger once the clock reaches Time, the
/// hour's pulse adjusted to the music. The passenger is created once, the first time it is asked for, so the sound
/// and the arrival refer to the same peep.
/// </summary>
public class PeepSpawn
{
	/// <summary>
	/// The length in seconds of an hour of game time, one master pulse.
	/// </summary>
	const float HourLength = 0.8333333f;

	/// <param name="hour">The absolute hour of the game (day * 24 + hour of the day) the passenger appears at.</param>
	public PeepSpawn(City city, StationType peepType, int hour)
	{
		this.city = city;
		this.hour = hour;
		PeepType = peepType;
	}

	/// <summary>
	/// The type of station the passenger is heading for.
	/// </summary>
	public StationType PeepType
	{
		get
		{
			return peepType;
		}
		set
		{
			peepType = value;
			time = city.SyncTimeWithAudio(hour, AudioPulseType.Master, AudioEventType.PeepAppears, peepType, false);
		}
	}

	/// <summary>
	/// The clock time at which the passenger appears at the station.
	/// </summary>
	public float Time
	{
		get
		{
			return time;
		}
	}

	/// <summary>
	/// The clock time of the hour's pulse: the appearance is scheduled with the audio once the clock plus the audio
	/// latency reaches it. Spawns are kept in the order of this time.
	/// </summary>
	public float AudioScheduleTime
	{
		get
		{
			return hour * HourLength;
		}
	}

	/// <summary>
	/// Whether the appearance has been scheduled with the audio system (the passenger then arrives at Time).
	/// </summary>
	public bool IsScheduled { get; set; }

	/// <summary>
	/// Forced spawns (scenarios, tutorial) happen even when automatic spawning is off or no station of the type exists.
	/// </summary>
	public bool IsForced { get; set; }

	/// <summary>
	/// Whether the passenger complains from the moment it appears (scenarios).
	/// </summary>
	public bool IsComplaintForced { get; set; }

	/// <summary>
	/// The passenger of this spawn, created on the first call.
	/// </summary>
	public Peep GetPeep(City city)
	{
		if (peep == null)
		{
			peep = new Peep(city.Theme, peepType, city.NextPeepId);
			if (IsComplaintForced)
			{
				peep.IsComplaintForced = true;
			}
		}
		return peep;
	}

	City city;
	int hour;
	StationType peepType;
	float time;
	Peep peep;
}
