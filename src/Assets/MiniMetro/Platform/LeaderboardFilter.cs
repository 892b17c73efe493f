/// <summary>
/// The views of a leaderboard: a leaderboard supports a set of them (Leaderboard.SupportedFilters) and the
/// leaderboard panel shows one at a time. Native opens the platform's own leaderboard window.
/// </summary>
[System.Flags]
public enum LeaderboardFilter
{
	Histogram = 1,
	Native = 2,
	PlayerCentred = 4,
	Friends = 8,
	Global = 16
}
