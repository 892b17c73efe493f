using System.Collections.Generic;
using System.IO;

/// <summary>
/// The saved state of one frame of the time-lapse: the time and the lines as they were drawn then.
/// </summary>
public class FrameArchive
{
	public float Time { get; set; }

	private List<LineArchive> lines = new List<LineArchive>();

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
		writer.Write(Time);
		writer.Write(lines.Count);
		for (int i = 0; i < lines.Count; i++)
		{
			lines[i].ToStream(writer);
		}
		return true;
	}

	public static FrameArchive FromStream(BinaryReader reader)
	{
		FrameArchive archive = new FrameArchive();
		archive.Time = reader.ReadSingle();
		int lineCount = reader.ReadInt32();
		for (int i = 0; i < lineCount; i++)
		{
			archive.lines.Add(LineArchive.FromStream(reader));
		}
		return archive;
	}
}
