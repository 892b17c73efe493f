using System.Collections.Generic;
using System.IO;

/// <summary>
/// The saved state of the city planner: when it last opened a station and when passenger spawns were boosted.
/// </summary>
public class CityPlannerArchive
{
	public float LastStationSpawnTime { get; set; }
	public List<float> PeepSpawnBoostTimes { get; set; } = new List<float>();

	public bool ToStream(BinaryWriter writer)
	{
		writer.Write(LastStationSpawnTime);
		writer.Write(PeepSpawnBoostTimes.Count);
		for (int i = 0; i < PeepSpawnBoostTimes.Count; i++)
		{
			writer.Write(PeepSpawnBoostTimes[i]);
		}
		return true;
	}

	public static CityPlannerArchive FromStream(BinaryReader reader)
	{
		CityPlannerArchive archive = new CityPlannerArchive();
		archive.LastStationSpawnTime = reader.ReadSingle();
		int count = reader.ReadInt32();
		for (int i = 0; i < count; i++)
		{
			archive.PeepSpawnBoostTimes.Add(reader.ReadSingle());
		}
		return archive;
	}
}
