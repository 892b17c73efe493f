/// <summary>
/// One player's score on a leaderboard. Rank counts from 1 for the best; an entry the service hasn't
/// ranked (a score kept locally before the service has it) has rank -1.
/// </summary>
public class LeaderboardEntry
{
	public LeaderboardEntry(string name, LeaderboardEntryType type, int score, long rank)
	{
		Name = name;
		Type = type;
		Score = score;
		Rank = rank;
	}

	/// The player's id on the leaderboard's service, if it gave one.
	public string Id { get; set; }

	public string Name { get; private set; }

	public LeaderboardEntryType Type { get; private set; }

	public int Score { get; set; }

	public long Rank { get; set; }

	/// The daily challenge the score was made in, for daily leaderboards whose service says so.
	public string DailyChallengeId { get; set; }

	public bool IsRanked
	{
		get { return Rank > 0; }
	}

	public override string ToString()
	{
		return string.Format("[LeaderboardEntry Name={0}, Type={1}, Score={2}, Rank={3}]", Name, Type, Score, Rank);
	}
}
