using System.IO;

/// <summary>
/// The saved state of one end of a link: the station it stops at, how it meets the station,
/// and the link it runs on into (-1 when it has no connection).
/// </summary>
public class LinkStopArchive
{
	public int StationId { get; set; }
	public LinkStopConfiguration Configuration { get; set; }
	public int ConnectedLinkId { get; set; } = -1;

	public override bool Equals(object obj)
	{
		return Equals(obj as LinkStopArchive);
	}

	public bool Equals(LinkStopArchive obj)
	{
		if ((object)obj == null)
		{
			return false;
		}

		return StationId == obj.StationId
			&& Configuration.Direction == obj.Configuration.Direction
			&& Configuration.Platform == obj.Configuration.Platform
			&& ConnectedLinkId == obj.ConnectedLinkId;
	}

	public override int GetHashCode()
	{
		return StationId.GetHashCode() ^ Configuration.Direction.GetHashCode() ^ Configuration.Platform.GetHashCode() ^ ConnectedLinkId.GetHashCode();
	}

	public static bool operator ==(LinkStopArchive x, LinkStopArchive y)
	{
		if ((object)x == null)
		{
			return (object)y == null;
		}
		return x.Equals(y);
	}

	public static bool operator !=(LinkStopArchive x, LinkStopArchive y)
	{
		return !(x == y);
	}

	public bool ToStream(BinaryWriter writer)
	{
		writer.Write(StationId);
		writer.Write((int)Configuration.Direction);
		writer.Write(Configuration.Platform);
		writer.Write(ConnectedLinkId);
		return true;
	}

	public static LinkStopArchive FromStream(BinaryReader reader)
	{
		LinkStopArchive archive = new LinkStopArchive();
		archive.StationId = reader.ReadInt32();
		archive.Configuration = new LinkStopConfiguration((CardinalDirection)reader.ReadInt32(), reader.ReadInt32());
		archive.ConnectedLinkId = reader.ReadInt32();
		return archive;
	}
}
