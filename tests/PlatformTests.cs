using Xunit;

// The platform's services, as a game reaches them: the city's leaderboard and the day's challenge.
public class PlatformTests : System.IDisposable
{
	public void Dispose()
	{
		ModelTests.LeaveGame();
	}

	private static int RemoteBest(Leaderboard leaderboard)
	{
		leaderboard.DownloadScores();
		for (int i = 0; i < 600 && leaderboard.IsDownloading; i++)
		{
			ModelTests.Frames(1);
		}
		Assert.Equal(LeaderboardState.Ready, leaderboard.State);
		// The player's own row, as the service ranks it.
		LeaderboardEntry entry = leaderboard.GetLocalEntry();
		Assert.True(entry == null || entry.IsRanked);
		return entry == null ? 0 : entry.Score;
	}

	[Fact]
	public void AGamesScoreComesBackInItsLeaderboardAndTheDaysChallengeLoads()
	{
		Game game = ModelTests.StartLondon();
		Leaderboard leaderboard = game.City.Definition.GetLeaderboard(game.Mode);
		int best = RemoteBest(leaderboard);
		ModelTests.DragLine(game, game.City.GetStation(0), game.City.GetStation(1));
		ModelTests.PlayUntilScored(game);
		int score = game.Score;
		Assert.True(score > 0);

		// The game ends on exit to the menu and submits its score.
		ModelTests.LeaveGame();
		Assert.Equal(System.Math.Max(best, score), RemoteBest(leaderboard));

		// The day's challenge, loaded by Main, starts as the daily challenge screen starts it.
		DailyChallenge challenge = DailyChallenge.Instance;
		Assert.True(challenge.IsChallengeLoaded);
		Randomator randomator = new Randomator((uint)challenge.Seed);
		Game daily = new Game(challenge.Mode, null, new City(CityDatabase.Instance[challenge.CityId], randomator), randomator, true);
		ModelTests.Play(daily);
		Assert.True(daily.IsDailyChallenge);
		Assert.Equal(challenge.CityId, daily.City.Definition.Id);
		Assert.Equal(challenge.Mode, daily.Mode);
	}
}
