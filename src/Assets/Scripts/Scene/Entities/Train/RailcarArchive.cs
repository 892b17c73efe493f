using System.Collections.Generic;
using System.IO;

/// <summary>
/// The saved state of a locomotive or carriage: its id and the passengers aboard.
/// </summary>
public class RailcarArchive
{
	public int Id { get; set; }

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

	public bool ToStream(BinaryWriter writer)
	{
		writer.Write(Id);
		writer.Write(peeps.Count);
		for (int i = 0; i < peeps.Count; i++)
		{
			peeps[i].ToStream(writer);
		}
		return true;
	}

	public static RailcarArchive FromStream(BinaryReader reader)
	{
		RailcarArchive archive = new RailcarArchive();
		archive.Id = reader.ReadInt32();
		int peepCount = reader.ReadInt32();
		for (int i = 0; i < peepCount; i++)
		{
			archive.peeps.Add(PeepArchive.FromStream(reader));
		}
		return archive;
	}
}
