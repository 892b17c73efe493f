using System.IO;
using UnityEngine;
using Xunit;

// A game in London, started as the city screen's Play starts one, under Main as the player runs it.
// Each test leaves its game to the menu when it ends, as the player does.
public class ModelTests : System.IDisposable
{
	private static Game lastGame;

	public void Dispose()
	{
		LeaveGame();
	}

	internal static Game StartLondon()
	{
		if (Main.Instance == null)
		{
			Host.PersistentDataPath = Path.Combine(Path.GetTempPath(), "model-tests-" + System.Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(Host.PersistentDataPath);
			Profile.Instance.HasPlayedTutorial = true;
			Profile.Instance.Save();
			new GameObject("Main").AddComponent<Main>();
		}
		Frames(10);

		// CityScreen.Play, through Menu.StartGame with the transitions skipped.
		City city = new City(CityDatabase.Instance["london"], null, 0, false, true);
		Game game = new Game(Profile.Instance.GameMode, null, city, null, false);
		Play(game);
		return game;
	}

	// The game goes on under Main as GameController runs it.
	internal static void Play(Game game)
	{
		Main.Instance.StartGame(game);
		Frames(10);
		lastGame = game;
	}

	// Frames until the first passenger has been carried home.
	internal static void PlayUntilScored(Game game)
	{
		for (int i = 0; i < 60 * 120 && game.Score == 0; i++)
		{
			Frames(1);
		}
	}

	// Back to the menu: from the game-over screen as its Menu button goes, else as the pause screen's Exit goes.
	internal static void LeaveGame()
	{
		if (lastGame == null)
		{
			return;
		}
		if (lastGame.IsOver)
		{
			Main.Instance.StartMenu(lastGame);
		}
		else
		{
			lastGame.OnExitToMenu();
		}
		lastGame = null;
		// The menu comes in (its city screen scrolls to the city that was played).
		Frames(120);
	}

	internal static void Frames(int count)
	{
		for (int i = 0; i < count; i++)
		{
			Host.Frame(1.0f / 60.0f);
		}
	}

	// The mouse pressed on one station, moved across to the other and let go there.
	internal static void DragLine(Game game, Station from, Station to)
	{
		Vector2 a = ScreenPosition(game, from);
		Vector2 b = ScreenPosition(game, to);
		Host.SetMouse(a.x, a.y, true);
		Frames(1);
		for (int i = 1; i <= 20; i++)
		{
			Vector2 p = a + (b - a) * (i / 20.0f);
			Host.SetMouse(p.x, p.y, null);
			Frames(1);
		}
		Host.SetMouse(b.x, b.y, false);
		Frames(5);
	}

	private static Vector2 ScreenPosition(Game game, Station station)
	{
		Vector2 global = game.City.CityLayer.LocalToGlobal(station.Position);
		Vector2 corner = Futile.touchManager.MouseToFutile(Vector3.zero);
		return (global - corner) * Futile.displayScale;
	}

	[Fact]
	public void ADraggedLineCarriesAPassengerHomeAndScores()
	{
		Game game = StartLondon();
		Assert.True(game.City.StationCount >= 2);
		DragLine(game, game.City.GetStation(0), game.City.GetStation(1));

		Line line = game.City.GetLine(0);
		Assert.NotNull(line);
		Assert.True(line.Count > 0);
		Assert.True(line.TrainCount > 0);

		PlayUntilScored(game);
		Assert.True(game.Score > 0);
	}

	[Fact]
	public void AStationLeftAloneOvercrowdsAndTheGameEnds()
	{
		Game game = StartLondon();
		// No line: passengers pile up until a station overcrowds (in London's fifth day).
		for (int i = 0; i < 60 * 60 * 4 && game.Screen != GameScreen.GameOver; i++)
		{
			Frames(1);
		}
		Assert.True(game.IsOver);
		Assert.Equal(GameScreen.GameOver, game.Screen);
		// The game-over screen comes in.
		Frames(120);
		Assert.Contains(Futile.DescribeLabels(), label => label.EndsWith(" Game over"));
	}
}

