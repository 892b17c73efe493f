using System.Collections.Generic;
using System.IO;

/// <summary>
/// The saved state of a line: its index, its links, where it loops (-1 when it doesn't) and its trains.
/// Two archives are equal when they draw the same line (index, links and loop), which is how the
/// time-lapse tells a frame that changed from one that didn't.
/// </summary>
public class LineArchive
{
	public int Index { get; set; }
	public int LoopingLinkId { get; set; } = -1;
	public int LoopingLinkStopIndex { get; set; } = -1;

	private List<LinkArchive> links = new List<LinkArchive>();
	private List<TrainArchive> trains = new List<TrainArchive>();

	public int LinkCount
	{
		get { return links.Count; }
	}

	public void AddLink(LinkArchive link)
	{
		links.Add(link);
	}

	public LinkArchive GetLink(int index)
	{
		return links[index];
	}

	public int TrainCount
	{
		get { return trains.Count; }
	}

	public void AddTrain(TrainArchive train)
	{
		trains.Add(train);
	}

	public TrainArchive GetTrain(int index)
	{
		return trains[index];
	}

	public override bool Equals(object obj)
	{
		return Equals(obj as LineArchive);
	}

	public bool Equals(LineArchive obj)
	{
		if ((object)obj == null)
		{
			return false;
		}

		if (Index != obj.Index || LoopingLinkId != obj.LoopingLinkId || LoopingLinkStopIndex != obj.LoopingLinkStopIndex)
		{
			return false;
		}

		if (links.Count != obj.links.Count)
		{
			return false;
		}

		for (int i = 0; i < links.Count; i++)
		{
			if (links[i] != obj.links[i])
			{
				return false;
			}
		}

		return true;
	}

	public override int GetHashCode()
	{
		return Index.GetHashCode() ^ LoopingLinkId.GetHashCode() ^ links.Count.GetHashCode();
	}

	public static bool operator ==(LineArchive x, LineArchive y)
	{
		if ((object)x == null)
		{
			return (object)y == null;
		}
		return x.Equals(y);
	}

	public static bool operator !=(LineArchive x, LineArchive y)
	{
		return !(x == y);
	}

	public bool ToStream(BinaryWriter writer)
	{
		writer.Write(Index);
		writer.Write(LoopingLinkId);
		writer.Write(LoopingLinkStopIndex);
		writer.Write(links.Count);
		for (int i = 0; i < links.Count; i++)
		{
			links[i].ToStream(writer);
		}
		writer.Write(trains.Count);
		for (int i = 0; i < trains.Count; i++)
		{
			trains[i].ToStream(writer);
		}
		return true;
	}

	public static LineArchive FromStream(BinaryReader reader)
	{
		LineArchive archive = new LineArchive()
		{
			Index = reader.ReadInt32(),
			LoopingLinkId = reader.ReadInt32(),
			LoopingLinkStopIndex = reader.ReadInt32(),
		};
		int linkCount = reader.ReadInt32();
		for (int i = 0; i < linkCount; i++)
		{
			archive.links.Add(LinkArchive.FromStream(reader));
		}
		int trainCount = reader.ReadInt32();
		for (int i = 0; i < trainCount; i++)
		{
			archive.trains.Add(TrainArchive.FromStream(reader));
		}
		return archive;
	}
}
