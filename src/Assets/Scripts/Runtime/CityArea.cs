using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One area of a city where the CityPlanner spawns stations. It lays a grid of candidate positions over its
/// definition's shape; for a spawn it keeps those that are on land, in the playable area at the spawn time and
/// clear of every station's zone (its DMZ: the station separation around it). When none is
/// clear, the candidate furthest from any station is its fallback position. Its weight and the station types it may
/// spawn come from its definition's spawn rules (StationSpawnDefinition), by day.
/// </summary>
public class CityArea
{
	// Candidate positions lie on a grid a third of the station separation apart.
	private const float GRID_SPACING = 1.0f / 3.0f;
	// A fallback position keeps at least this part of the separation to every station.
	private const float MIN_FALLBACK_SEPARATION = 0.5f;

	private CityAreaDefinition definition;
	private float separation;
	private City city;

	private List<Vector2> gridPositions;
	private List<Vector2> landPositions;
	private List<Vector2> filteredPositions = new List<Vector2>();
	private List<Vector2> dmzs = new List<Vector2>();
	private List<Station> stations = new List<Station>();

	private bool hasFallbackPosition;
	private Vector2 fallbackPosition;
	private float fallbackDistance;

	public CityArea(CityAreaDefinition definition, float separation)
	{
		this.definition = definition;
		this.separation = separation;

		gridPositions = new List<Vector2>();
		Rect bounds = definition.Bounds;
		float spacing = separation * GRID_SPACING;
		for (float y = bounds.yMin + spacing * 0.5f; y < bounds.yMax; y += spacing)
		{
			for (float x = bounds.xMin + spacing * 0.5f; x < bounds.xMax; x += spacing)
			{
				Vector2 position = new Vector2(x, y);
				if (definition.Contains(position))
				{
					gridPositions.Add(position);
				}
			}
		}
	}

	public CityAreaDefinition Definition
	{
		get { return definition; }
	}

	public void Reset()
	{
		dmzs.Clear();
		stations.Clear();
		filteredPositions.Clear();
		hasFallbackPosition = false;
		fallbackDistance = 0.0f;
	}

	// Zones

	// Every station (of whatever type) keeps new stations a separation away.
	public void AddDMZ(Vector2 origin, StationType type = StationType.NONE)
	{
		dmzs.Add(origin);
	}

	public void RemoveDMZ(Vector2 origin)
	{
		dmzs.RemoveAll(dmz => dmz == origin);
		stations.RemoveAll(station => station.Position == origin);
	}

	// Positions

	/// <summary>
	/// Finds the positions where a station can spawn at the given time, and returns how many there are: in the
	/// city's playable area (in the centre, its middle), out of the clock's and the pause button's corners; with the
	/// fallback, positions out of the playable area count too. Also finds the fallback position.
	/// </summary>
	public int FilterPositions(City city, bool inCentre, float spawnTime, bool useFallback)
	{
		filteredPositions.Clear();
		hasFallbackPosition = false;
		fallbackDistance = 0.0f;

		if (landPositions == null)
		{
			landPositions = new List<Vector2>();
			for (int i = 0; i < gridPositions.Count; i++)
			{
				if (!city.IsPointInObstacle(gridPositions[i]))
				{
					landPositions.Add(gridPositions[i]);
				}
			}
		}

		Rect view = inCentre ? city.GetCentrePlayableArea(spawnTime) : city.GetPlayableArea(spawnTime);
		Rect clockArea = city.GetClockArea(spawnTime);
		Rect pauseArea = city.GetPauseArea(spawnTime);

		for (int i = 0; i < landPositions.Count; i++)
		{
			Vector2 position = landPositions[i];
			if ((!useFallback && !view.Contains(position)) || clockArea.Contains(position) || pauseArea.Contains(position))
			{
				continue;
			}

			float clearance = GetClearance(position);
			if (clearance >= 1.0f)
			{
				filteredPositions.Add(position);
			}
			else if (clearance >= MIN_FALLBACK_SEPARATION && clearance * separation > fallbackDistance)
			{
				hasFallbackPosition = true;
				fallbackPosition = position;
				fallbackDistance = clearance * separation;
			}
		}

		return filteredPositions.Count;
	}

	/// <summary>
	/// Whether the last filtering found a position that is not clear of every zone but far enough from the stations.
	/// </summary>
	public bool HasFallbackPosition
	{
		get { return hasFallbackPosition; }
	}

	/// <summary>
	/// How far the fallback position is from the nearest station.
	/// </summary>
	public float FallbackDistance
	{
		get { return fallbackDistance; }
	}

	// How clear a position is of the zones: the distance to the nearest station as a part of the separation.
	private float GetClearance(Vector2 position)
	{
		float clearance = float.MaxValue;
		for (int i = 0; i < dmzs.Count; i++)
		{
			clearance = Mathf.Min(clearance, Vector2.Distance(position, dmzs[i]) / separation);
		}
		return clearance;
	}

	// Weights and types

	/// <summary>
	/// The relative chance that a station of the type spawning on the day spawns in this area: the weights of the
	/// spawn rules that count for it.
	/// </summary>
	public float StationSpawnWeight(StationType type, int day)
	{
		float weight = 0.0f;
		foreach (StationSpawnDefinition spawn in definition.Spawns)
		{
			if (Counts(spawn, type, day))
			{
				weight += spawn.Weight;
			}
		}
		return weight;
	}

	public bool CanSpawnStationOfType(StationType type, int day)
	{
		return definition.Spawns.Exists(spawn => Counts(spawn, type, day) && !IsMaximumReached(spawn));
	}

	/// <summary>
	/// Whether the area will not spawn a station of the type on the day or later: no rule has the type, or each
	/// that has it has reached its maximum.
	/// </summary>
	public bool NeverSpawnStationsOfType(StationType type, int day)
	{
		return definition.Spawns.TrueForAll(spawn => (spawn.Type & type) == StationType.NONE || IsMaximumReached(spawn));
	}

	// A rule counts for a type when its type (STANDARD and SPECIAL are masks) includes it and its active day has come.
	private static bool Counts(StationSpawnDefinition spawn, StationType type, int day)
	{
		return (spawn.Type & type) != StationType.NONE && day >= spawn.ActiveDay;
	}

	// Whether the area's stations of the rule's type have reached its maximum (-1: none).
	private bool IsMaximumReached(StationSpawnDefinition spawn)
	{
		return spawn.Maximum >= 0 && stations.FindAll(station => (station.Type & spawn.Type) != StationType.NONE).Count >= spawn.Maximum;
	}

	// Stations

	/// <summary>
	/// Adds a station at one of the filtered positions, chosen at random, or else at the fallback position.
	/// </summary>
	public Station CreateStation(City city, StationType type, int spawnHour, bool tween)
	{
		Vector2 position;
		if (filteredPositions.Count > 0)
		{
			position = filteredPositions[RandomIndex(city, filteredPositions.Count)];
		}
		else if (hasFallbackPosition)
		{
			position = fallbackPosition;
		}
		else
		{
			return null;
		}

		this.city = city;
		Station station = city.AddStation(type, spawnHour, position, tween);
		if (station != null)
		{
			stations.Add(station);
			filteredPositions.Clear();
			hasFallbackPosition = false;
		}
		return station;
	}

	/// <summary>
	/// The stations this area spawned that are still in the city and keep a common shape (no special type, no
	/// change of type pending), which a special station may replace.
	/// </summary>
	public List<Station> GetReplaceableStations()
	{
		List<Station> replaceableStations = new List<Station>();
		for (int i = 0; i < stations.Count; i++)
		{
			Station station = stations[i];
			if (city.GetStationById(station.Id) != station)
			{
				continue;
			}
			if ((station.Type & StationType.STANDARD) != StationType.NONE &&
			    (station.ScheduledType == StationType.NONE || station.ScheduledType == station.Type))
			{
				replaceableStations.Add(station);
			}
		}
		return replaceableStations;
	}

	/// <summary>
	/// Turns one of the replaceable stations, chosen at random, into a station of the type at the spawn hour.
	/// </summary>
	public Station ReplaceStation(City city, StationType type, int spawnHour, bool tween)
	{
		List<Station> replaceableStations = GetReplaceableStations();
		if (replaceableStations.Count == 0)
		{
			return null;
		}

		Station station = replaceableStations[RandomIndex(city, replaceableStations.Count)];
		station.ScheduleTypeChange(type, spawnHour);
		return station;
	}

	// Debugging

	public void ShowGrid()
	{
		for (int i = 0; i < gridPositions.Count; i++)
		{
			Color color = filteredPositions.Contains(gridPositions[i]) ? Color.green : Color.red;
			Main.Instance.Scene.CityDebugView.AddMarker(gridPositions[i], color);
		}
	}

	private static int RandomIndex(City city, int count)
	{
		return city.Game != null ? city.Game.Random.Range(count) : UnityEngine.Random.Range(0, count);
	}
}
