/// <summary>
/// Where the day's challenge stands (DailyChallenge.State).
/// </summary>
public enum DailyChallengeState
{
	Unavailable,
	QueryingChallenge,
	UnknownCity,
	WaitingOnPlatform,
	NotYetPlayed,
	AlreadyPlayed,
	PollingLeaderboard
}
