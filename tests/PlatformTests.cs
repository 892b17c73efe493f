using Xunit;

// The platform's services, as a game reaches them: the city's leaderboard and the day's challenge.
public class PlatformTests
{
	private static int RemoteBest(Leaderboard leaderboard)
	{
		leaderboard.DownloadScores();
		for (int i = 0; i < 600 && leaderboard.IsDownloading; i++)
		{
			TestProgram.Run(1);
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
		Game game = TestProgram.StartLondon();
		Leaderboard leaderboard = game.City.Definition.GetLeaderboard(game.Mode);
		int best = RemoteBest(leaderboard);
		ModelTests.DragLine(game, game.City.GetStation(0), game.City.GetStation(1));
		ModelTests.PlayUntilScored(game);
		int score = game.Score;
		Assert.True(score > 0);

		// The game ends on exit to the menu by the pause screen, and submits its score.
		TestProgram.AtHome();
		Assert.Equal(System.Math.Max(best, score), RemoteBest(leaderboard));

		// The day's challenge, loaded by Main, starts as the daily challenge screen starts it.
		DailyChallenge challenge = DailyChallenge.Instance;
		Assert.True(challenge.IsChallengeLoaded);
		Randomator randomator = new Randomator((uint)challenge.Seed);
		Game daily = new Game(challenge.Mode, null, new City(CityDatabase.Instance[challenge.CityId], randomator), randomator, true);
		Main.Instance.StartGame(daily);
		TestProgram.Run(10);
		Assert.True(daily.IsDailyChallenge);
		Assert.Equal(challenge.CityId, daily.City.Definition.Id);
		Assert.Equal(challenge.Mode, daily.Mode);
	}
}
