using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// One area of a city where stations spawn: its outline and its spawn rules (StationSpawnDefinition: a station type,
/// its weight, a maximum and the day it becomes active).
/// </summary>
public class CityAreaDefinition
{
	private CityAreaDefinition()
	{
	}

	public FPath Path { get; private set; }
	public Rect Bounds { get; private set; }
	public List<StationSpawnDefinition> Spawns { get; private set; } = new List<StationSpawnDefinition>();

	/// <summary>
	/// Whether the point is inside the outline (a ray from it crosses the outline an odd number of times).
	/// </summary>
	public bool Contains(Vector2 point)
	{
		bool inside = false;
		for (int i = 0, j = Path.count - 1; i < Path.count; j = i++)
		{
			Vector2 a = Path.GetPoint(i);
			Vector2 b = Path.GetPoint(j);
			if ((a.y > point.y) != (b.y > point.y) && point.x < a.x + (point.y - a.y) * (b.x - a.x) / (b.y - a.y))
			{
				inside = !inside;
			}
		}
		return inside;
	}

	private void SetPath(FPath path)
	{
		Path = path;
		Vector2 min = path.GetPoint(0);
		Vector2 max = min;
		for (int i = 1; i < path.count; i++)
		{
			Vector2 point = path.GetPoint(i);
			min = new Vector2(Mathf.Min(min.x, point.x), Mathf.Min(min.y, point.y));
			max = new Vector2(Mathf.Max(max.x, point.x), Mathf.Max(max.y, point.y));
		}
		Bounds = Rect.MinMaxRect(min.x, min.y, max.x, max.y);
	}

	public bool ToStream(BinaryWriter writer)
	{
		Path.ToStream(writer);
		writer.Write(Spawns.Count);
		Spawns.ForEach(spawn => spawn.ToStream(writer));
		return true;
	}

	public static CityAreaDefinition FromStream(BinaryReader reader)
	{
		CityAreaDefinition definition = new CityAreaDefinition();
		definition.SetPath(FPath.FromStream(reader));
		int count = reader.ReadInt32();
		for (int i = 0; i < count; i++)
		{
			definition.Spawns.Add(StationSpawnDefinition.FromStream(reader));
		}
		return definition;
	}

	/// <summary>
	/// A city area of a UGC city.json: "points" (its outline, [x, y] each) and "spawns" (its spawn rules, as
	/// StationSpawnDefinition.FromUGC reads each).
	/// </summary>
	public static CityAreaDefinition FromUGC(JSON.Dictionary dictionary)
	{
		FPath path = ObstacleDefinition.PathFromUGC(dictionary.GetArray("points"));
		if (path == null)
		{
			Metro.Debug.Log("CityAreaDefinition.FromUGC: A city area needs a \"points\" array of at least three [x, y] points.");
			return null;
		}
		CityAreaDefinition definition = new CityAreaDefinition();
		definition.SetPath(path);
		JSON.Array spawnsArray = dictionary.GetArray("spawns");
		for (int i = 0; spawnsArray != null && i < spawnsArray.Count; i++)
		{
			definition.Spawns.Add(StationSpawnDefinition.FromUGC(spawnsArray.GetDictionary(i)));
		}
		return definition;
	}
}
