using System.IO;
using UnityEngine;

/// <summary>
/// One area of a city where stations spawn: its outline, the relative weight of a spawn in it, the days it is
/// open (from StartDay to EndDay, -1 for no end) and the station types it may spawn (a mask of StationType).
/// </summary>
public class CityAreaDefinition
{
	private CityAreaDefinition()
	{
	}

	public FPath Path { get; private set; }
	public Rect Bounds { get; private set; }
	public float SpawnWeight { get; private set; }
	public int StartDay { get; private set; }
	public int EndDay { get; private set; }
	public StationType StationTypes { get; private set; }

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
		writer.Write(SpawnWeight);
		writer.Write(StartDay);
		writer.Write(EndDay);
		writer.Write((int)StationTypes);
		return true;
	}

	public static CityAreaDefinition FromStream(BinaryReader reader)
	{
		CityAreaDefinition definition = new CityAreaDefinition();
		definition.SetPath(FPath.FromStream(reader));
		definition.SpawnWeight = reader.ReadSingle();
		definition.StartDay = reader.ReadInt32();
		definition.EndDay = reader.ReadInt32();
		definition.StationTypes = (StationType)reader.ReadInt32();
		return definition;
	}

	/// <summary>
	/// A city area of a UGC city.json: "points" (its outline, [x, y] each), and optionally "weight" (default 1),
	/// "startDay" (default 0), "endDay" (default -1, no end) and "types" (station type names, "STANDARD" and
	/// "SPECIAL" among them; default all).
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
		definition.SpawnWeight = Mathf.Max(0.0f, dictionary.GetFloat("weight", 1.0f));
		definition.StartDay = Mathf.Max(0, dictionary.GetInt("startDay", 0));
		definition.EndDay = dictionary.GetInt("endDay", -1);
		definition.StationTypes = StationType.STANDARD | StationType.SPECIAL;
		JSON.Array typesArray = dictionary.GetArray("types");
		if (typesArray != null)
		{
			definition.StationTypes = StationType.NONE;
			for (int i = 0; i < typesArray.Count; i++)
			{
				string typeName = typesArray.GetString(i);
				StationType type = typeName != null ? global::StationTypes.Parse(typeName) : StationType.NONE;
				if (type == StationType.NONE)
				{
					Metro.Debug.Log("CityAreaDefinition.FromUGC: {0} is not a valid station type.", typeName);
				}
				definition.StationTypes |= type;
			}
		}
		return definition;
	}
}
