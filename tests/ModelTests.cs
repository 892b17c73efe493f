using UnityEngine;
using Xunit;

// A game in London, started as the city screen's Play starts one, under Main as the player runs it.
public class ModelTests
{
	private static void Frames(int count)
	{
		TestProgram.Run(count);
	}

	// The mouse pressed on one station, moved across to the other and let go there.
	internal static void DragLine(Game game, Station from, Station to)
	{
		TestProgram.Drag(new[] { TestProgram.OnScreen(game.City.CityLayer.StationLayer, from.Position), TestProgram.OnScreen(game.City.CityLayer.StationLayer, to.Position) }, 20);
		Frames(3);
	}

	// Frames until the first passenger has been carried home.
	internal static void PlayUntilScored(Game game)
	{
		for (int i = 0; i < 60 * 120 && game.Score == 0; i++)
		{
			Frames(1);
		}
	}

	[Fact]
	public void ADraggedLineCarriesAPassengerHomeAndScores()
	{
		Game game = TestProgram.StartLondon();
		Assert.True(game.City.StationCount >= 2);
		DragLine(game, game.City.GetStation(0), game.City.GetStation(1));

		Line line = game.City.GetLine(0);
		Assert.NotNull(line);
		Assert.True(line.Count > 0);
		Assert.True(line.TrainCount > 0);

		PlayUntilScored(game);
		Assert.True(game.Score > 0);
		// The HUD's score shows it.
		Frames(60);
		FLabel score = TestProgram.Child<FLabel>(game.HudScreen.ScoreWidget, label => true);
		Assert.True(game.HudScreen.ScoreWidget.isVisible);
		Assert.Equal(game.Score.ToString(), score.GetText());

		// Paused and resumed (Escape, Escape), the game shows its score on the screen again.
		TestProgram.Press(KeyCode.Escape, 90);
		TestProgram.Press(KeyCode.Escape, 90);
		Assert.InRange(TestProgram.OnScreen(score).y, 0, Screen.height);
	}

	[Fact]
	public void AStationLeftAloneOvercrowdsAndTheGameEnds()
	{
		Game game = TestProgram.StartLondon();
		// No line: passengers pile up until a station overcrowds (in London's fifth day), the clock run fast by its key.
		TestProgram.Press(KeyCode.RightArrow, 1);
		for (int i = 0; i < 60 * 60 * 2 && game.Screen != GameScreen.GameOver; i++)
		{
			Frames(1);
		}
		Assert.True(game.IsOver);
		Assert.Equal(GameScreen.GameOver, game.Screen);

		// The game-over screen comes in.
		Frames(300);
		Assert.Contains("Game over", TestProgram.Labels());
	}
}
