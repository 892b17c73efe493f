using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The passengers waiting at a station or riding a railcar, laid out in a grid of ColumnCount columns (rows going
/// down), and the place where they choose their route: when a train stops (or is about to), the station's container
/// tells it who boards (GetPeepsGoingToStationOnTrain) and each railcar's container who gets off
/// (GetPeepsNotGoingToStationOnTrain). Each passenger decides with an A* search (AStarSearch) over the connections of
/// the trains (AStarConnection) for the quickest route to a station of its shape, and keeps the route (Peep.SetPath).
/// </summary>
public class PeepContainer : FContainer
{
	static AStarSearch search = new AStarSearch();

	/// <param name="capacity">The number of places, -1 for no limit (stations).</param>
	/// <param name="columnCount">The number of peeps in a row.</param>
	/// <param name="peepSpacing">The distance between columns (x) and between rows (y).</param>
	/// <param name="hasFixedSeats">Whether peeps keep their place when others leave (railcar seats) rather than move up
	/// in the queue (stations).</param>
	/// <param name="sortOrder">The drawing order of the owner; the peeps are drawn in the container's own order.</param>
	/// <param name="hasPeeps">Whether the peeps are shown (cities without peeps, such as previews, only count them).</param>
	public PeepContainer(int capacity, int columnCount, Vector2 peepSpacing, bool hasFixedSeats, int sortOrder, bool hasPeeps)
	{
		this.capacity = capacity;
		this.columnCount = columnCount;
		this.peepSpacing = peepSpacing;
		this.hasFixedSeats = hasFixedSeats;
		this.hasPeeps = hasPeeps;

		if (hasFixedSeats)
		{
			for (int i = 0; i < capacity; i++)
			{
				seats.Add(null);
			}
		}
	}

	#region Peeps

	/// <summary>
	/// Adds the peep at the given place (a seat, or a position in the queue), or at the first free one.
	/// </summary>
	public void AddPeep(Peep peep, int index = -1)
	{
		if (peeps.Contains(peep))
		{
			return;
		}

		if (hasFixedSeats)
		{
			if (index < 0 || (index < seats.Count && seats[index] != null))
			{
				index = seats.IndexOf(null);
				if (index < 0)
				{
					index = seats.Count;
				}
			}
			while (seats.Count <= index)
			{
				seats.Add(null);
			}
			seats[index] = peep;
			peeps.Add(peep);
		}
		else if (index < 0 || index > peeps.Count)
		{
			peeps.Add(peep);
		}
		else
		{
			peeps.Insert(index, peep);
		}

		if (hasPeeps)
		{
			AddChild(peep);
		}
		peep.PeepContainer = this;
		peep.Position = GetPlacePosition(GetPeepIndex(peep));
	}

	public void RemovePeep(Peep peep)
	{
		int order = peeps.IndexOf(peep);
		if (order < 0)
		{
			return;
		}

		peeps.RemoveAt(order);
		if (hasFixedSeats)
		{
			seats[seats.IndexOf(peep)] = null;
		}

		RemoveChild(peep);
		peep.PeepContainer = null;
	}

	/// <summary>
	/// Removes the peeps heading for stations of the given type (their station has become one).
	/// </summary>
	public void RemovePeepsOfType(StationType type)
	{
		for (int i = peeps.Count - 1; i >= 0; i--)
		{
			Peep peep = peeps[i];
			if (peep.Type == type)
			{
				RemovePeep(peep);
				peep.CancelReservation();
				peep.Release();
			}
		}
	}

	/// <summary>
	/// Removes all the peeps and the container itself.
	/// </summary>
	public void Release()
	{
		while (peeps.Count > 0)
		{
			Peep peep = peeps[peeps.Count - 1];
			RemovePeep(peep);
			peep.CancelReservation();
			peep.Release();
		}
		RemoveFromContainer();
	}

	/// <summary>
	/// The peep in the given position of arrival order, null if there is none.
	/// </summary>
	public Peep GetPeep(int index)
	{
		if (index < 0 || index >= peeps.Count)
		{
			return null;
		}
		return peeps[index];
	}

	/// <summary>
	/// The place of the peep: its seat, or its position in the queue; -1 if it isn't here.
	/// </summary>
	public int GetPeepIndex(Peep peep)
	{
		if (hasFixedSeats)
		{
			return seats.IndexOf(peep);
		}
		return peeps.IndexOf(peep);
	}

	/// <summary>
	/// The position of the peep in arrival order; -1 if it isn't here.
	/// </summary>
	public int GetPeepOrder(Peep peep)
	{
		return peeps.IndexOf(peep);
	}

	public int Count
	{
		get
		{
			return peeps.Count;
		}
	}

	/// <summary>
	/// A copy of the list of peeps, in arrival order.
	/// </summary>
	public List<Peep> Peeps
	{
		get
		{
			return new List<Peep>(peeps);
		}
	}

	public Peep RandomPeep
	{
		get
		{
			if (peeps.Count == 0)
			{
				return null;
			}
			return peeps[RXRandom.Int(peeps.Count)];
		}
	}

	public bool ContainsPeep(Peep peep)
	{
		return peeps.Contains(peep);
	}

	public bool ContainsPeepOfType(StationType type)
	{
		return PeepTypeCount(type) > 0;
	}

	public int PeepTypeCount(StationType type)
	{
		int count = 0;
		for (int i = 0; i < peeps.Count; i++)
		{
			if (peeps[i].Type == type)
			{
				count++;
			}
		}
		return count;
	}

	/// <summary>
	/// The types of station the peeps here are heading for.
	/// </summary>
	public HashSet<StationType> PeepTypes
	{
		get
		{
			HashSet<StationType> types = new HashSet<StationType>();
			for (int i = 0; i < peeps.Count; i++)
			{
				types.Add(peeps[i].Type);
			}
			return types;
		}
	}

	/// <summary>
	/// The number of free places (no limit when the capacity is -1).
	/// </summary>
	public int FreeCapacity
	{
		get
		{
			if (capacity < 0)
			{
				return int.MaxValue;
			}
			return Mathf.Max(0, capacity - peeps.Count);
		}
	}

	/// <summary>
	/// Set while the station holding the peeps is over capacity.
	/// </summary>
	public bool IsOvercrowded { get; set; }

	public void VisitStation(Station station)
	{
		for (int i = 0; i < peeps.Count; i++)
		{
			peeps[i].VisitStation(station);
		}
	}

	public void RecordDistance(float distance)
	{
		for (int i = 0; i < peeps.Count; i++)
		{
			peeps[i].RecordDistance(distance);
		}
	}

	#endregion

	#region Layout

	public int ColumnCount
	{
		get
		{
			return columnCount;
		}
	}

	/// <summary>
	/// The number of rows shown (-1: all); the station fades out the peeps beyond them.
	/// </summary>
	public int VisibleRowCount { get; set; } = -1;

	public Vector2 PeepSpacing
	{
		get
		{
			return peepSpacing;
		}
		set
		{
			peepSpacing = value;
			RepositionPeeps();
		}
	}

	/// <summary>
	/// The render partition of the peeps' sprites.
	/// </summary>
	public int PartitionId
	{
		get
		{
			return partitionId;
		}
		set
		{
			partitionId = value;
			for (int i = 0; i < peeps.Count; i++)
			{
				peeps[i].PeepContainer = this;
			}
		}
	}

	/// <summary>
	/// The batched layer the peeps' sprites draw into (none: they are drawn on their own).
	/// </summary>
	public FBatchedGeoLayer Layer { get; set; }

	/// <summary>
	/// Moves every peep to its place at once.
	/// </summary>
	public void RepositionPeeps()
	{
		for (int i = 0; i < peeps.Count; i++)
		{
			peeps[i].Position = GetPlacePosition(GetPeepIndex(peeps[i]));
		}
	}

	public void Update(TimeInterval time, float zoomScale)
	{
		this.zoomScale = zoomScale;
		for (int i = 0; i < peeps.Count; i++)
		{
			Peep peep = peeps[i];
			peep.Position = GetPlacePosition(GetPeepIndex(peep));
			peep.Update(time, zoomScale);
		}
	}

	Vector2 GetPlacePosition(int index)
	{
		int columns = Mathf.Max(1, columnCount);
		int column = index % columns;
		int row = index / columns;
		return new Vector2(column * peepSpacing.x, -row * peepSpacing.y) * zoomScale;
	}

	#endregion

	#region Route choice

	/// <summary>
	/// The peeps whose quickest route goes from currentStation to nextStation on the train: those to board it (or, on
	/// the train, to stay on). Peeps the train expects (reservations) come first, then the others in order of arrival;
	/// peeps already embarking, disembarking, or waiting for another train they reserved are left out.
	/// </summary>
	/// <param name="result">The list to add the peeps to (a new one if null).</param>
	/// <param name="maxPeepCount">The most peeps to return, -1 for all.</param>
	public List<Peep> GetPeepsGoingToStationOnTrain(Station currentStation, Station nextStation, Train train, List<Peep> result, int maxPeepCount)
	{
		if (result == null)
		{
			result = new List<Peep>();
		}
		if (maxPeepCount == 0)
		{
			return result;
		}

		currentStation.City.UpdateConnectivity();

		for (int pass = 0; pass < 2; pass++)
		{
			bool isReservedPass = pass == 0;
			for (int i = 0; i < peeps.Count; i++)
			{
				Peep peep = peeps[i];
				if (peep.HasReservationOnTrain(train) != isReservedPass)
				{
					continue;
				}
				if (peep.IsEmbarking || peep.IsDisembarking || peep.HasReservationOnAnotherTrain(train))
				{
					continue;
				}

				// The peeps picked before this one take the free places first.
				if (IsGoingToStationOnTrain(peep, currentStation, nextStation, train, result.Count))
				{
					result.Add(peep);
					if (result.Count == maxPeepCount)
					{
						return result;
					}
				}
			}
		}

		return result;
	}

	/// <summary>
	/// The peeps on the train that get off at currentStation: those who have arrived, who change trains there, or who
	/// no longer have a route on it. A peep changing onto a train that stands at the station reserves a place on it, so
	/// that train waits for it.
	/// </summary>
	/// <param name="maxPeepCount">The most peeps to return, -1 for all.</param>
	public List<Peep> GetPeepsNotGoingToStationOnTrain(Station currentStation, Station nextStation, Train train, int maxPeepCount)
	{
		List<Peep> result = new List<Peep>();
		if (maxPeepCount == 0)
		{
			return result;
		}

		currentStation.City.UpdateConnectivity();

		for (int i = 0; i < peeps.Count; i++)
		{
			Peep peep = peeps[i];
			if (peep.IsDisembarking)
			{
				continue;
			}

			if (peep.Type != currentStation.Type)
			{
				if (IsGoingToStationOnTrain(peep, currentStation, nextStation, train, 0))
				{
					continue;
				}

				AStarNode firstStep = search.DidReachGoal ? search.SecondNode : null;
				if (firstStep != null)
				{
					Train nextTrain = firstStep.Train;
					if (nextTrain != null && nextTrain != train && nextTrain.Stop == currentStation &&
						nextTrain.Locomotive != null && nextTrain.Locomotive.State != RailcarState.MOTHBALLED)
					{
						peep.MakeReservation(nextTrain);
					}
				}
			}

			result.Add(peep);
			if (result.Count == maxPeepCount)
			{
				break;
			}
		}

		return result;
	}

	/// <summary>
	/// Searches the peep's quickest route from currentStation (or takes the one it keeps, while still valid) and
	/// tells whether its first step is the ride to nextStation on the train.
	/// </summary>
	bool IsGoingToStationOnTrain(Peep peep, Station currentStation, Station nextStation, Train train, int numPeeps)
	{
		Train currentTrain = train.ContainsPeep(peep) ? train : null;

		AStar.Instance.Reset();
		AStarNode goal = search.FindPath(currentStation, peep, numPeeps, train, currentTrain);
		if (!search.IsLoadedFromCache)
		{
			peep.SetPath(search);
		}

		if (goal == null)
		{
			return false;
		}

		AStarNode firstStep = search.SecondNode;
		return firstStep != null && firstStep.Train == train && firstStep.Station == nextStation;
	}

	#endregion

	int capacity;
	int columnCount;
	Vector2 peepSpacing;
	bool hasFixedSeats;
	bool hasPeeps;
	int partitionId;
	float zoomScale = 1f;
	List<Peep> peeps = new List<Peep>();
	List<Peep> seats = new List<Peep>();
}
