/// <summary>
/// Where a leaderboard's download stands.
/// </summary>
public enum LeaderboardState
{
	Waiting,
	Loading,
	Ready,
	Error
}
