using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// The saved state of a city: which city it is (stored by its id), its clock, origin and centre,
/// the planner, the trip count, and its stations and lines.
/// </summary>
public class CityArchive
{
	public CityDefinition Definition { get; private set; }
	public float Time { get; set; }
	public Vector2 Origin { get; set; }
	public Vector2 CityCentre { get; set; }
	public CityPlannerArchive Planner { get; set; } = new CityPlannerArchive();
	public int TripCount { get; set; }

	private List<StationArchive> stations = new List<StationArchive>();
	private List<LineArchive> lines = new List<LineArchive>();

	public CityArchive(CityDefinition definition)
	{
		Definition = definition;
	}

	public int StationCount
	{
		get { return stations.Count; }
	}

	public void AddStation(StationArchive station)
	{
		stations.Add(station);
	}

	public StationArchive GetStation(int index)
	{
		return stations[index];
	}

	public int LineCount
	{
		get { return lines.Count; }
	}

	public void AddLine(LineArchive line)
	{
		lines.Add(line);
	}

	public LineArchive GetLine(int index)
	{
		return lines[index];
	}

	public bool ToStream(BinaryWriter writer)
	{
		writer.Write(Definition.Id);
		writer.Write(Time);
		writer.Write(Origin.x);
		writer.Write(Origin.y);
		writer.Write(CityCentre.x);
		writer.Write(CityCentre.y);
		Planner.ToStream(writer);
		writer.Write(TripCount);

		writer.Write(stations.Count);
		for (int i = 0; i < stations.Count; i++)
		{
			stations[i].ToStream(writer);
		}

		writer.Write(lines.Count);
		for (int i = 0; i < lines.Count; i++)
		{
			lines[i].ToStream(writer);
		}
		return true;
	}

	public static CityArchive FromStream(BinaryReader reader)
	{
		string cityId = reader.ReadString();
		CityDefinition definition = CityDatabase.Instance[cityId] ?? CityDatabase.Instance.GetUgcCity(cityId);
		if (definition == null)
		{
			throw new InvalidDataException(string.Format("The archived city {0} is not in the city database.", cityId));
		}

		CityArchive archive = new CityArchive(definition);
		archive.Time = reader.ReadSingle();
		float x = reader.ReadSingle();
		float y = reader.ReadSingle();
		archive.Origin = new Vector2(x, y);
		x = reader.ReadSingle();
		y = reader.ReadSingle();
		archive.CityCentre = new Vector2(x, y);
		archive.Planner = CityPlannerArchive.FromStream(reader);
		archive.TripCount = reader.ReadInt32();

		int stationCount = reader.ReadInt32();
		for (int i = 0; i < stationCount; i++)
		{
			archive.stations.Add(StationArchive.FromStream(reader));
		}

		int lineCount = reader.ReadInt32();
		for (int i = 0; i < lineCount; i++)
		{
			archive.lines.Add(LineArchive.FromStream(reader));
		}
		return archive;
	}
}
