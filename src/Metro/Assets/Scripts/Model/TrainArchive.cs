using System.Collections.Generic;
using System.IO;

/// <summary>
/// The saved state of a train: the link it is on, which way and how far along, its speed, whether it
/// is being removed, and its railcars (the locomotive first).
/// </summary>
public class TrainArchive
{
	public int Id { get; set; }
	public AssetType AssetType { get; set; }
	public int LinkId { get; set; }
	public LineDirection LinkDirection { get; set; }
	public float LinkDistance { get; set; }
	public float Speed { get; set; }
	public bool PendingDeletion { get; set; }

	private List<RailcarArchive> railcars = new List<RailcarArchive>();

	public int RailcarCount
	{
		get { return railcars.Count; }
	}

	public void AddRailcar(RailcarArchive railcar)
	{
		railcars.Add(railcar);
	}

	public RailcarArchive GetRailcar(int index)
	{
		return railcars[index];
	}

	public bool ToStream(BinaryWriter writer)
	{
		writer.Write(Id);
		writer.Write((int)AssetType);
		writer.Write(LinkId);
		writer.Write((int)LinkDirection);
		writer.Write(LinkDistance);
		writer.Write(Speed);
		writer.Write(PendingDeletion);
		writer.Write(railcars.Count);
		for (int i = 0; i < railcars.Count; i++)
		{
			railcars[i].ToStream(writer);
		}
		return true;
	}

	public static TrainArchive FromStream(BinaryReader reader)
	{
		TrainArchive archive = new TrainArchive()
		{
			Id = reader.ReadInt32(),
			AssetType = (AssetType)reader.ReadInt32(),
			LinkId = reader.ReadInt32(),
			LinkDirection = (LineDirection)reader.ReadInt32(),
			LinkDistance = reader.ReadSingle(),
			Speed = reader.ReadSingle(),
			PendingDeletion = reader.ReadBoolean(),
		};
		int railcarCount = reader.ReadInt32();
		for (int i = 0; i < railcarCount; i++)
		{
			archive.railcars.Add(RailcarArchive.FromStream(reader));
		}
		return archive;
	}
}
