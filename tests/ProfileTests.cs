using Xunit;

// The profile and the saved game are written to the data folder and read back from it.
public class ProfileTests
{
	[Fact]
	public void ASettingARecordAndTheGameSavedOnExitComeBackFromTheDataFolder()
	{
		Game game = TestProgram.StartLondon();
		ModelTests.DragLine(game, game.City.GetStation(0), game.City.GetStation(1));
		ModelTests.PlayUntilScored(game);
		int score = game.Score;
		int stations = game.City.StationCount;
		int trains = game.City.GetLine(0).TrainCount;
		int trips = Profile.Instance.GetCityProfile("london").GetStatistics(game.Mode).TotalTrips;
		bool nightMode = !Profile.Instance.IsNightModeOn;
		Profile.Instance.IsNightModeOn = nightMode;

		// Exit to the menu by the pause screen: the game is archived and recorded, and the profile saved.
		TestProgram.AtHome();

		// What is in memory goes; what the data folder holds comes back.
		Profile.Instance.IsNightModeOn = !nightMode;
		Profile.Instance.LoadLocal();
		Profile.Instance.LoadRoaming();
		Assert.Equal(nightMode, Profile.Instance.IsNightModeOn);
		Assert.Equal(trips + score, Profile.Instance.GetCityProfile("london").GetStatistics(game.Mode).TotalTrips);
		Assert.NotNull(Profile.Instance.LocalSavedGame);

		// Resumed as Main resumes it.
		Game resumed = new Game(Profile.Instance.LocalSavedGame);
		Main.Instance.StartGame(resumed);
		TestProgram.Run(10);
		Assert.Equal("london", resumed.City.Definition.Id);
		Assert.Equal(stations, resumed.City.StationCount);
		Assert.Equal(1, resumed.City.LineCount);
		Assert.True(resumed.City.GetLine(0).Count > 0);
		Assert.Equal(trains, resumed.City.GetLine(0).TrainCount);
		Assert.Equal(score, resumed.Score);

		Profile.Instance.IsNightModeOn = !nightMode;
		Profile.Instance.Save();
	}
}
