using System.Collections.Generic;

/// <summary>
/// The pool of nodes the passengers' A* search (AStarSearch) creates, so a search allocates nothing once the pool has
/// grown. Reset before each search: the nodes of the previous search are then reused (a path a peep keeps is a copy,
/// AStarSearchResult).
/// </summary>
public class AStar
{
	static AStar instance;

	public static AStar Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new AStar();
			}
			return instance;
		}
	}

	public AStarNode CreateNode(AStarConnection connection, Station station, Train train, AStarNode parent, AStarCost cost, int pickupDepth, Dictionary<string, float> extraCosts)
	{
		AStarNode node;
		if (usedCount < nodes.Count)
		{
			node = nodes[usedCount];
		}
		else
		{
			node = new AStarNode();
			nodes.Add(node);
		}
		usedCount++;

		node.Initialise(connection, station, train, parent, cost, pickupDepth, extraCosts);
		return node;
	}

	/// <summary>
	/// Returns every node to the pool.
	/// </summary>
	public void Reset()
	{
		usedCount = 0;
	}

	List<AStarNode> nodes = new List<AStarNode>(256);
	int usedCount;
}
