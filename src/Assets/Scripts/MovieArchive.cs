using System.Collections.Generic;
using System.IO;

/// <summary>
/// The saved state of the time-lapse GIF: its frames in order.
/// </summary>
public class MovieArchive
{
	private List<FrameArchive> frames = new List<FrameArchive>();

	public int FrameCount
	{
		get { return frames.Count; }
	}

	public void AddFrame(FrameArchive frame)
	{
		frames.Add(frame);
	}

	public FrameArchive GetFrame(int index)
	{
		return frames[index];
	}

	public bool ToStream(BinaryWriter writer)
	{
		writer.Write(frames.Count);
		for (int i = 0; i < frames.Count; i++)
		{
			frames[i].ToStream(writer);
		}
		return true;
	}

	public static MovieArchive FromStream(BinaryReader reader)
	{
		MovieArchive archive = new MovieArchive();
		int frameCount = reader.ReadInt32();
		for (int i = 0; i < frameCount; i++)
		{
			archive.frames.Add(FrameArchive.FromStream(reader));
		}
		return archive;
	}
}
