using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// The saved state of a station: where and what it is, when it opens, its overcrowding timer, a pending
/// change of shape, its ferry directions (null when it has none) and the passengers waiting there.
/// </summary>
public class StationArchive
{
	public int Id { get; set; }
	public StationType OriginalType { get; set; }
	public int ActiveHour { get; set; }
	public Vector2 Position { get; set; }
	public bool IsInterchange { get; set; }
	public List<CardinalDirection> FerryDirections { get; private set; }
	public bool IsOvercrowding { get; set; }
	public float OvercrowdTimer { get; set; }
	public bool ArePeepSpawnsBoosted { get; set; }
	public bool AreSpawnsSuppressed { get; set; }
	public StationType ScheduledType { get; set; }
	public float ScheduledTypeChangeTime { get; set; }
	public bool PendingDeletion { get; set; }

	private List<PeepArchive> peeps = new List<PeepArchive>();

	public int PeepCount
	{
		get { return peeps.Count; }
	}

	public void AddPeep(PeepArchive peep)
	{
		peeps.Add(peep);
	}

	public PeepArchive GetPeep(int index)
	{
		return peeps[index];
	}

	public void AddFerryDirection(CardinalDirection direction)
	{
		if (FerryDirections == null)
		{
			FerryDirections = new List<CardinalDirection>();
		}
		FerryDirections.Add(direction);
	}

	public bool ToStream(BinaryWriter writer)
	{
		writer.Write(Id);
		writer.Write((int)OriginalType);
		writer.Write(ActiveHour);
		writer.Write(Position.x);
		writer.Write(Position.y);
		writer.Write(IsInterchange);
		writer.Write(IsOvercrowding);
		writer.Write(OvercrowdTimer);
		writer.Write(ArePeepSpawnsBoosted);
		writer.Write(AreSpawnsSuppressed);
		writer.Write((int)ScheduledType);
		writer.Write(ScheduledTypeChangeTime);
		writer.Write(PendingDeletion);

		// -1 for a station without ferry directions
		writer.Write(FerryDirections == null ? -1 : FerryDirections.Count);
		if (FerryDirections != null)
		{
			for (int i = 0; i < FerryDirections.Count; i++)
			{
				writer.Write((int)FerryDirections[i]);
			}
		}

		writer.Write(peeps.Count);
		for (int i = 0; i < peeps.Count; i++)
		{
			peeps[i].ToStream(writer);
		}
		return true;
	}

	public static StationArchive FromStream(BinaryReader reader)
	{
		StationArchive archive = new StationArchive();
		archive.Id = reader.ReadInt32();
		archive.OriginalType = (StationType)reader.ReadInt32();
		archive.ActiveHour = reader.ReadInt32();
		float x = reader.ReadSingle();
		float y = reader.ReadSingle();
		archive.Position = new Vector2(x, y);
		archive.IsInterchange = reader.ReadBoolean();
		archive.IsOvercrowding = reader.ReadBoolean();
		archive.OvercrowdTimer = reader.ReadSingle();
		archive.ArePeepSpawnsBoosted = reader.ReadBoolean();
		archive.AreSpawnsSuppressed = reader.ReadBoolean();
		archive.ScheduledType = (StationType)reader.ReadInt32();
		archive.ScheduledTypeChangeTime = reader.ReadSingle();
		archive.PendingDeletion = reader.ReadBoolean();

		int ferryDirectionCount = reader.ReadInt32();
		if (ferryDirectionCount >= 0)
		{
			archive.FerryDirections = new List<CardinalDirection>();
		}
		for (int i = 0; i < ferryDirectionCount; i++)
		{
			archive.AddFerryDirection((CardinalDirection)reader.ReadInt32());
		}

		int peepCount = reader.ReadInt32();
		for (int i = 0; i < peepCount; i++)
		{
			archive.peeps.Add(PeepArchive.FromStream(reader));
		}
		return archive;
	}
}
