/// <summary>
/// The cost of a route found by the passengers' A* search, in seconds from the moment of the search: time is when the
/// passenger reaches the end of the route, penalty the extra costs that aren't travel time (changing trains). A time
/// of -1 marks a connection the passenger can't take.
/// </summary>
public struct AStarCost
{
	public static readonly AStarCost Invalid = new AStarCost(-1f, 0f);

	public AStarCost(float time, float penalty)
	{
		this.time = time;
		this.penalty = penalty;
	}

	/// <summary>
	/// The cost the search compares: travel time plus penalties.
	/// </summary>
	public float Total
	{
		get
		{
			return time + penalty;
		}
	}

	public float time;
	public float penalty;
}
