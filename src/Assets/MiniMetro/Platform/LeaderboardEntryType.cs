/// <summary>
/// Whose score a leaderboard entry is: the local player's, a friend's, or anyone's.
/// </summary>
public enum LeaderboardEntryType
{
	LOCAL,
	FRIEND,
	GLOBAL
}
