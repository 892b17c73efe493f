using System.IO;

/// <summary>
/// The saved state of the game's daily statistics: the ring of values and where it starts and how long it is.
/// </summary>
public class StatisticsArchive
{
	public int Start { get; set; }
	public int Length { get; set; }
	public float[] Statistics { get; set; } = new float[0];

	public bool ToStream(BinaryWriter writer)
	{
		writer.Write(Start);
		writer.Write(Length);
		writer.Write(Statistics.Length);
		for (int i = 0; i < Statistics.Length; i++)
		{
			writer.Write(Statistics[i]);
		}
		return true;
	}

	public static StatisticsArchive FromStream(BinaryReader reader)
	{
		StatisticsArchive archive = new StatisticsArchive();
		archive.Start = reader.ReadInt32();
		archive.Length = reader.ReadInt32();
		archive.Statistics = new float[reader.ReadInt32()];
		for (int i = 0; i < archive.Statistics.Length; i++)
		{
			archive.Statistics[i] = reader.ReadSingle();
		}
		return archive;
	}
}
