using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// An edge of the graph the passengers route over: one train's ride from a station to the next one on its route.
/// City.UpdateConnectivity builds them, one per directed link a train traverses, chained in the order the train rides
/// them (NextConnection); a station keeps its outbound ones sorted by line, end station and train, so that the A*
/// search (AStarNode.Neighbours) meets the connections to one station on one line together.
/// The train writes its timetable into them (Train.UpdateConnectionEstimates, SetEstimate) and GetCost turns it into
/// the time a passenger needs to ride the connection: the passenger route-cost model.
/// </summary>
public class AStarConnection : IComparable<AStarConnection>
{
	static int nextId;

	public AStarConnection(Station start, Station end, Link link, Train train)
	{
		this.start = start;
		this.end = end;
		this.link = link;
		this.train = train;
		id = nextId++;
	}

	public Station Start
	{
		get
		{
			return start;
		}
	}

	public Station End
	{
		get
		{
			return end;
		}
	}

	public Link Link
	{
		get
		{
			return link;
		}
	}

	public Train Train
	{
		get
		{
			return train;
		}
	}

	/// <summary>
	/// Unique and increasing in the order of creation.
	/// </summary>
	public int Id
	{
		get
		{
			return id;
		}
	}

	/// <summary>
	/// The connection the train rides after this one (the chain loops back to the first active one).
	/// </summary>
	public AStarConnection NextConnection { get; set; }

	/// <summary>
	/// Records when the train will next ride this connection, as of this frame.
	/// </summary>
	/// <param name="estimateIndex">How many stops ahead of the train the start of this connection is (0: the next stop or the one it is at).</param>
	/// <param name="estimatedTime">The time until the train reaches the start station.</param>
	/// <param name="stationWaitTime">The time the train will stand at the start station.</param>
	/// <param name="connectionCoverTime">The time the train takes from the start to the end station.</param>
	public void SetEstimate(int estimateIndex, float estimatedTime, float stationWaitTime, float connectionCoverTime)
	{
		this.estimateIndex = estimateIndex;
		this.estimatedTime = estimatedTime;
		this.stationWaitTime = stationWaitTime;
		this.connectionCoverTime = connectionCoverTime;
		estimateFrame = Time.frameCount;
	}

	/// <summary>
	/// The cost for the peep of taking this connection after reaching node (the start station, at node.Cost.time).
	/// A passenger already on this train rides on: the train stands at the station, then covers the connection. Any
	/// other passenger boards: it waits for the train (a full cycle of the route more if it arrives after the train
	/// has left, or if the train that is next to come is full), and pays a penalty for changing trains.
	/// </summary>
	/// <param name="numPeeps">Passengers ahead of this one boarding at the start station, who take free places first.</param>
	/// <param name="currentTrain">The train the peep is on, if any.</param>
	/// <param name="pickupDepth">How many stops away the train was when the peep boards it (kept along a ride).</param>
	/// <param name="extraCosts">The penalties by name (for debugging), null when there are none.</param>
	/// <returns>The cost up to the end station; time -1 if the peep can't take this connection.</returns>
	public AStarCost GetCost(Peep peep, int numPeeps, Train currentTrain, AStarNode node, out int pickupDepth, out Dictionary<string, float> extraCosts)
	{
		pickupDepth = -1;
		extraCosts = null;

		if (train.Locomotive == null || train.Locomotive.State == RailcarState.PENDING)
		{
			return AStarCost.Invalid;
		}

		train.UpdateConnectionEstimates();
		bool hasEstimate = estimateFrame == Time.frameCount;
		AStarCost cost = node.Cost;

		if (IsRideOnFrom(node))
		{
			float waitTime = hasEstimate ? stationWaitTime : Constants.PATH_STATION_LOADING_COST;
			float coverTime = hasEstimate ? connectionCoverTime : link.Length / train.Definition.Speed;
			pickupDepth = node.PickupDepth;
			return new AStarCost(cost.time + waitTime + coverTime, cost.penalty);
		}

		// Boarding: only trains in service on live track take new passengers.
		if (train.Locomotive.State == RailcarState.MOTHBALLED || train.Line.IsMothballed || link.State == LinkState.MOTHBALLED)
		{
			return AStarCost.Invalid;
		}

		int depth = estimateIndex;
		float arrivalTime = estimatedTime;
		float waitAtStart = stationWaitTime;
		float coverAfter = connectionCoverTime;
		if (!hasEstimate)
		{
			// The connections were rebuilt since the train's estimates of this frame: only the station the train is
			// at or heading for can be judged.
			if (train.NextEmbarkingStation != start || train.Link.IsNull || train.Link.Link != link)
			{
				return AStarCost.Invalid;
			}
			depth = 0;
			arrivalTime = 0f;
			waitAtStart = Constants.PATH_STATION_LOADING_COST;
			coverAfter = link.Length / train.Definition.Speed;
		}

		float cycleTime = train.EstimatedCycleTime;
		float departureTime = arrivalTime + waitAtStart;

		// The peep reaches the station after the train has left: wait for its next round.
		if (cost.time > departureTime)
		{
			if (cycleTime <= 0f)
			{
				return AStarCost.Invalid;
			}
			int rounds = Mathf.CeilToInt((cost.time - departureTime) / cycleTime);
			departureTime += rounds * cycleTime;
			depth = -1;
		}

		// The next train to come has no room left for this peep: wait for its next round.
		if (depth == 0)
		{
			int freePlaces = train.ScheduledFreePeepCapacity - train.NumReservations(peep) - numPeeps;
			if (train.Stop == null)
			{
				freePlaces += train.NumDisembarkingPassengersAtNextStation;
			}
			if (freePlaces <= 0)
			{
				if (cycleTime <= 0f)
				{
					return AStarCost.Invalid;
				}
				departureTime += cycleTime;
			}
		}

		float penalty = cost.penalty;
		if (node.Train != null)
		{
			penalty += Constants.PATH_ROUTE_CHANGE_COST;
			extraCosts = new Dictionary<string, float>();
			extraCosts["transfer"] = Constants.PATH_ROUTE_CHANGE_COST;
		}

		pickupDepth = depth;
		return new AStarCost(departureTime + coverAfter, penalty);
	}

	/// <summary>
	/// Sorted by line, then end station, then train, then creation.
	/// </summary>
	public int CompareTo(AStarConnection other)
	{
		int result = link.Line.Index - other.link.Line.Index;
		if (result == 0)
		{
			result = end.Id - other.end.Id;
		}
		if (result == 0)
		{
			result = train.Id - other.train.Id;
		}
		if (result == 0)
		{
			result = id - other.id;
		}
		return result;
	}

	/// <summary>
	/// Whether a peep at node stays on this connection's train: it arrived at the start station on the connection the
	/// train rides just before this one (or, at the start of a search, it is on the train, which is about to ride it).
	/// </summary>
	bool IsRideOnFrom(AStarNode node)
	{
		if (node.Train != train)
		{
			return false;
		}
		if (node.InboundConnection != null)
		{
			return node.InboundConnection.NextConnection == this;
		}
		return !train.Link.IsNull && train.Link.Link == link && train.Link.Start.Station == start;
	}

	Station start;
	Station end;
	Link link;
	Train train;
	int id;

	int estimateIndex = -1;
	float estimatedTime;
	float stationWaitTime;
	float connectionCoverTime;
	int estimateFrame = -1;
}
