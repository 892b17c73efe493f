using System.IO;

/// <summary>
/// The saved state of a passenger: its id, the station type it travels to, its slot in a railcar
/// (-1 when waiting at a station) and when it would give up waiting.
/// </summary>
public class PeepArchive
{
	public int Id { get; private set; }
	public StationType Type { get; private set; }
	public int Index { get; private set; }
	public float StationAbandonTime { get; private set; }

	public PeepArchive(int id, StationType type, int index, float stationAbandonTime)
	{
		Id = id;
		Type = type;
		Index = index;
		StationAbandonTime = stationAbandonTime;
	}

	public bool ToStream(BinaryWriter writer)
	{
		writer.Write(Id);
		writer.Write((int)Type);
		writer.Write(Index);
		writer.Write(StationAbandonTime);
		return true;
	}

	public static PeepArchive FromStream(BinaryReader reader)
	{
		int id = reader.ReadInt32();
		StationType type = (StationType)reader.ReadInt32();
		int index = reader.ReadInt32();
		float stationAbandonTime = reader.ReadSingle();
		return new PeepArchive(id, type, index, stationAbandonTime);
	}
}
