/// <summary>
/// The build of the game. This build has no build timestamp (0), so no check for a newer version is made
/// (Platform.CheckForNewVersion).
/// </summary>
public static class Version
{
	public static ulong Timestamp
	{
		get { return 0; }
	}

	public static string Name
	{
		get { return "dev"; }
	}
}
