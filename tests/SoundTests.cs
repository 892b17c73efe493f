using Xunit;

// A running game's events reach the audio modules, which hand their samples to the sound device (it logs each one).
public class SoundTests
{
	[Fact]
	public void AStationsSpawnAndATrainsArrivalPlayTheirSounds()
	{
		Game game = TestProgram.StartLondon();
		ModelTests.DragLine(game, game.City.GetStation(0), game.City.GetStation(1));
		TestProgram.Log.GetStringBuilder().Clear();

		GameFlowTests.RunUntil(() => TestProgram.Log.ToString().Contains("GATPlayer: playing StationSpawn_") && TestProgram.Log.ToString().Contains("GATPlayer: playing TrainArrives"), 3600);
		Assert.Contains("GATPlayer: playing StationSpawn_", TestProgram.Log.ToString());
		Assert.Contains("GATPlayer: playing TrainArrives", TestProgram.Log.ToString());
	}
}
