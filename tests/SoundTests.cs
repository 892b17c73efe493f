using System.Collections.Generic;
using GAudio;
using Xunit;

// A running game's events reach the audio modules, which hand their samples to the sound device.
public class SoundTests
{
	[Fact]
	public void AStationsSpawnAndATrainsArrivalPlayTheirSounds()
	{
		Game game = TestProgram.StartLondon();
		ModelTests.DragLine(game, game.City.GetStation(0), game.City.GetStation(1));
		HashSet<AudioSample> earlier = new HashSet<AudioSample>(GATManager.DefaultPlayer.Samples);

		bool spawned = false;
		bool arrived = false;
		for (int i = 0; i < 60 * 60 && !(spawned && arrived); i++)
		{
			TestProgram.Run(1);
			foreach (AudioSample sample in GATManager.DefaultPlayer.Samples)
			{
				if (earlier.Add(sample))
				{
					spawned |= sample.Name.StartsWith("StationSpawn_");
					arrived |= sample.Name == "TrainArrives";
				}
			}
		}
		Assert.True(spawned);
		Assert.True(arrived);
	}
}
