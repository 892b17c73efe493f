/// <summary>
/// The platform with no services: no sign-in, no leaderboards, no histograms. Achievements and records
/// stay in the profile. Main falls back to it when no platform with services can start.
/// </summary>
public class DRMFreePlatform : Platform
{
	public override bool Start()
	{
		Id = "drmfree";
		LeaderboardState = PlatformLeaderboardState.NotSupported;
		return true;
	}

	public override bool HasSocialLeaderboard
	{
		get { return false; }
	}

	public override bool HasPersistentLeaderboard
	{
		get { return false; }
	}

	public override bool HasDailyLeaderboard
	{
		get { return false; }
	}

	public override bool HasSurroundingDailyLeaderboard
	{
		get { return false; }
	}

	public override bool HasHistogram
	{
		get { return false; }
	}
}
