/// <summary>
/// One line of a station's timetable (StationDatabase): on the given days, from the given hour, the station spawns
/// about NumSpawns passengers heading for stations of the given type (StationSchedule.CreateSpawns).
/// </summary>
public class PeepSpawnType
{
	public PeepSpawnType(int hour, DayType day, StationType type, float numSpawns)
	{
		this.hour = hour;
		this.day = day;
		this.type = type;
		this.numSpawns = numSpawns;
	}

	/// <summary>
	/// The hour of the day (0-23) of the first spawn; further spawns follow every two hours.
	/// </summary>
	public int Hour
	{
		get
		{
			return hour;
		}
	}

	/// <summary>
	/// The days the spawns happen on (flags).
	/// </summary>
	public DayType Day
	{
		get
		{
			return day;
		}
	}

	/// <summary>
	/// The type of station the spawned passengers are heading for.
	/// </summary>
	public StationType Type
	{
		get
		{
			return type;
		}
	}

	/// <summary>
	/// The number of passengers spawned per day, before scaling; the fraction is a chance of one more.
	/// </summary>
	public float NumSpawns
	{
		get
		{
			return numSpawns;
		}
	}

	int hour;
	DayType day;
	StationType type;
	float numSpawns;
}
