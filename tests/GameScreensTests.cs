using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// The game's other screens, from a London game started as the city screen starts one: photo and GIF, challenges,
// creative mode, the screens only some versions show, and ReplayKit's answer.
public class GameScreensTests
{
	// Whether the node and all its containers up to the stage are visible.
	private static bool Shown(FNode node)
	{
		for (; node != null; node = node.container)
		{
			if (!node.isVisible || node.alpha <= 0)
			{
				return false;
			}
			if (node is FStage)
			{
				return true;
			}
		}
		return false;
	}

	// Where the visible icon of this type sits on the screen (a screen that is leaving may keep its icons off it).
	private static Vector2 IconAt(FContainer within, UI.Icon.Type type)
	{
		UI.Icon icon = TestProgram.Child<UI.Icon>(within, found => found.IconType == type && Shown(found) && OnScreen(found));
		Assert.True(icon != null, "No " + type + " icon on the screen.");
		return TestProgram.OnScreen(icon);
	}

	private static bool OnScreen(FNode node)
	{
		Vector2 at = TestProgram.OnScreen(node);
		return at.x >= 0 && at.y >= 0 && at.x <= Futile.screen.pixelWidth && at.y <= Futile.screen.pixelHeight;
	}

	private static List<UI.IconButton> ShownButtons(FContainer within)
	{
		List<UI.IconButton> buttons = new List<UI.IconButton>();
		for (int i = 0; i < within.GetChildCount(); i++)
		{
			FNode node = within.GetChildAt(i);
			if (node is UI.IconButton button && Shown(button))
			{
				buttons.Add(button);
			}
			else if (node is FContainer inner)
			{
				buttons.AddRange(ShownButtons(inner));
			}
		}
		return buttons;
	}

	private static Vector2 StationAt(Game game, int index)
	{
		return TestProgram.OnScreen(game.City.CityLayer.StationLayer, game.City.GetStation(index).Position);
	}

	[Fact]
	public void PhotoAndGifScreensSaveIntoTheDataFolder()
	{
		// Seeded, so that the stations the days' drags reach come the same each run.
		TestProgram.AtHome();
		UnityEngine.Random.InitState(7);
		Game game = TestProgram.StartLondon();
		TestProgram.Run(300);

		// The pause screen's camera opens the photo screen; its camera saves a PNG through the platform.
		TestProgram.Press(KeyCode.Escape, 120);
		TestProgram.ClickAt(IconAt(game.Layer, UI.Icon.Type.CAMERA), 120);
		Assert.Equal(GameScreen.Photo, game.Screen);
		TestProgram.ClickAt(IconAt(game.Layer, UI.Icon.Type.CAMERA), 60);
		Assert.Contains("Screenshot saved to the desktop.", TestProgram.Labels());
		byte[] png = File.ReadAllBytes(Path.Combine(Host.PersistentDataPath, "London Classic mode (0).png"));
		Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, png[..4]);
		TestProgram.Press(KeyCode.Escape, 90);
		Assert.Equal(GameScreen.Pause, game.Screen);
		TestProgram.ClickAt(TestProgram.Label("Resume", game.Layer), 90);

		// A line a day, at double speed, gives the timelapse its frames (a day whose drag changed nothing adds none);
		// once no line is left, the first line's end is dragged on to the newest station.
		TestProgram.Press(KeyCode.RightArrow, 2);
		for (int day = 0; day < 8 && game.Movie.FrameCount < 5; day++)
		{
			Vector2 from = game.AssetDatabase.GetAvailableAssets(AssetType.Line) > 0 ? StationAt(game, day % 3)
				: TestProgram.OnScreen(game.City.CityLayer.StationLayer, game.City.GetLine(0).GetTerminator(1).HandleCentre);
			TestProgram.Drag(new[] { from, StationAt(game, game.City.StationCount - 1) });
			TestProgram.Run(8);
			// (The clock stops for the week's new asset or at game over: no frame comes then.)
			for (int before = game.City.Clock.Day; game.City.Clock.Day == before && game.Screen == GameScreen.None;)
			{
				TestProgram.Run(10);
			}
		}
		Assert.True(game.Movie.FrameCount >= 5);

		// The pause screen's GIF button, the timelapse, then its download: the GIF is written frame by frame.
		TestProgram.Press(KeyCode.Escape, 120);
		TestProgram.ClickAt(IconAt(game.Layer, UI.Icon.Type.GIF_CAPTURE), 120);
		Assert.Equal(GameScreen.GifCapture, game.Screen);
		TestProgram.ClickAt(IconAt(game.Layer, UI.Icon.Type.CLOCK_LONG), 30);
		TestProgram.ClickAt(IconAt(game.Layer, UI.Icon.Type.DOWNLOAD_GIF), 60);
		Assert.Contains("Animated GIF saved to the desktop.", TestProgram.Labels());
		string gif = Path.Combine(Host.PersistentDataPath, "London (" + game.Score + ").gif");
		Assert.Contains("Saving GIF to " + gif, TestProgram.Log.ToString());
		Assert.Equal("GIF89a", System.Text.Encoding.ASCII.GetString(File.ReadAllBytes(gif), 0, 6));
		TestProgram.Press(KeyCode.Escape, 90);
		TestProgram.ClickAt(TestProgram.Label("Resume", game.Layer), 90);
		Assert.Equal(GameScreen.None, game.Screen);
	}

	[Fact]
	public void TabListsTheChallengesAndMeetingOneReachesThePlatform()
	{
		// A London challenge, as the menu's achievement screen's Play starts one.
		Game game = TestProgram.StartLondon();
		game.ActiveAchievementModeDefinition = AchievementDatabase.Instance["london1"];
		TestProgram.Run(300);

		TestProgram.Press(KeyCode.Tab, 120);
		Assert.Equal(GameScreen.Achievements, game.Screen);
		List<string> labels = TestProgram.Labels();
		Assert.Contains("Carry 300 passengers in London.", labels);
		Assert.Contains("Carry 1,000 passengers in London.", labels);
		Assert.Contains("Abandon challenge", labels);
		TestProgram.Press(KeyCode.Tab, 120);
		Assert.Equal(GameScreen.None, game.Screen);

		// Passengers delivered, as each arrival scores: the 300th meets the challenge.
		for (int i = 0; i < 300; i++)
		{
			game.IncreaseScore();
		}
		TestProgram.Run(120);
		Assert.Equal(GameScreen.CompletedChallenge, game.Screen);
		Assert.Contains("Challenge completed", TestProgram.Labels());
		Assert.Contains("GOGPlatform: Completing achievement 'london1'.", TestProgram.Log.ToString());
		Assert.True(GogGalaxy.Galaxy.IsAchievementUnlocked("london1"));
		Assert.True(Profile.Instance.IsAchievementCompleted("london1", false));
		TestProgram.Press(KeyCode.Return, 120);
		Assert.Equal(GameScreen.None, game.Screen);
		Assert.Null(game.ActiveAchievementModeDefinition);
	}

	[Fact]
	public void CreativeModesEditSliderAddsChangesAndRemovesStations()
	{
		// A creative game, as the mode screen's choice starts one.
		GameMode mode = Profile.Instance.GameMode;
		Profile.Instance.GameMode = GameMode.SANDBOX;
		Game game = TestProgram.StartLondon();
		Profile.Instance.GameMode = mode;
		TestProgram.Run(300);
		Assert.Equal(GameMode.SANDBOX, game.Mode);

		TestProgram.Press(KeyCode.Tab, 60);
		Assert.True(game.IsEditModeActive);
		Assert.True(game.IsPaused);

		// A click on an empty spot offers the station shapes; the first adds a circle there.
		int stations = game.City.StationCount;
		TestProgram.ClickAt(new Vector2(420, 300), 60);
		TestProgram.ClickAt(TestProgram.OnScreen(ShownButtons(Main.Instance.Scene.OverlayStage)[0]), 60);
		Assert.Equal(stations + 1, game.City.StationCount);
		Station added = game.City.GetStation(stations);
		Assert.Equal(StationType.CIRCLE, added.Type);

		// A click on it offers its edits: the mutate button changes its shape, the cross removes it.
		TestProgram.ClickAt(StationAt(game, stations), 60);
		TestProgram.ClickAt(IconAt(Main.Instance.Scene.OverlayStage, UI.Icon.Type.MUTATE_STATION), 60);
		TestProgram.ClickAt(TestProgram.OnScreen(ShownButtons(Main.Instance.Scene.OverlayStage)[1]), 60);
		Assert.Equal(StationType.TRIANGLE, added.Type);
		TestProgram.ClickAt(StationAt(game, stations), 60);
		TestProgram.ClickAt(IconAt(Main.Instance.Scene.OverlayStage, UI.Icon.Type.DELETE_CROSS), 60);
		Assert.Equal(stations, game.City.StationCount);

		TestProgram.Press(KeyCode.Tab, 60);
		Assert.False(game.IsEditModeActive);
		Assert.False(game.IsPaused);
	}

	[Fact]
	public void ScreensOfOtherVersionsOpenAsGameOpensThem()
	{
		Game game = TestProgram.StartLondon();
		TestProgram.Run(300);

		// The FAQ, from the pause screen's guide button, goes back to the pause screen.
		TestProgram.Press(KeyCode.Escape, 120);
		TestProgram.ClickAt(IconAt(game.Layer, UI.Icon.Type.FAQ), 150);
		Assert.Equal(GameScreen.FAQ, game.Screen);
		TestProgram.Press(KeyCode.Escape, 150);
		Assert.Equal(GameScreen.Pause, game.Screen);
		TestProgram.ClickAt(TestProgram.Label("Resume", game.Layer), 90);

		// The sigil (canberra's) through the Game.Screen setter: Continue closes it.
		game.Screen = GameScreen.Sigil;
		TestProgram.Run(60);
		Assert.True(game.IsPaused);
		TestProgram.ClickAt(TestProgram.Label("Continue"), 60);
		Assert.Equal(GameScreen.None, game.Screen);
		Assert.False(game.IsPaused);

		// The demo's intro and buy screens, built as the demo's Game.BuildScreens builds them, opened by the setter.
		UI.Screen[] screens = (UI.Screen[])typeof(Game).GetField("screens", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(game);
		screens[(int)GameScreen.Intro] = new IntroScreen(game);
		screens[(int)GameScreen.Buy] = new BuyScreen(game);
		try
		{
			game.Screen = GameScreen.Intro;
			TestProgram.Run(60);
			Assert.Contains(TestProgram.Labels(), label => label.StartsWith("Hello, and thank you for trying out"));
			Assert.True(game.IsPaused);
			TestProgram.Press(KeyCode.Return, 60);
			Assert.Equal(GameScreen.None, game.Screen);
			Assert.False(game.IsPaused);

			// The buy screen from the pause screen (as from the demo's end): its Resume goes back there.
			TestProgram.Press(KeyCode.Escape, 120);
			game.Screen = GameScreen.Buy;
			TestProgram.Run(90);
			Assert.Contains(TestProgram.Labels(), label => label.StartsWith("Search for Mini Metro on Steam"));
			TestProgram.Press(KeyCode.Return, 90);
			Assert.Equal(GameScreen.Pause, game.Screen);
			TestProgram.ClickAt(TestProgram.Label("Resume", game.Layer), 90);
			Assert.Equal(GameScreen.None, game.Screen);
		}
		finally
		{
			screens[(int)GameScreen.Intro] = null;
			screens[(int)GameScreen.Buy] = null;
		}
	}

	[Fact]
	public void ReplayKitCannotRecordAndItsCallersGoOn()
	{
		Game game = TestProgram.StartLondon();
		TestProgram.Run(300);

		// The pause screen offers no record or replay button, only statistics, guide, camera and GIF.
		TestProgram.Press(KeyCode.Escape, 120);
		Assert.Equal(GameScreen.Pause, game.Screen);
		Assert.Null(TestProgram.Child<UI.ReplayButton>(game.Layer, button => true));
		Assert.Null(TestProgram.Child<UI.Icon>(game.Layer, icon => icon.IconType == UI.Icon.Type.MOVIE));
		IconAt(game.Layer, UI.Icon.Type.CAMERA);
		IconAt(game.Layer, UI.Icon.Type.GIF_CAPTURE);

		// Restart and resume go on: the game runs.
		TestProgram.ClickAt(TestProgram.Label("Restart", game.Layer), 90);
		Assert.Equal(GameScreen.None, game.Screen);
		float hour = game.City.Clock.GetAbsoluteHour(0.0f);
		TestProgram.Run(120);
		Assert.True(game.City.Clock.GetAbsoluteHour(0.0f) > hour);
	}
}
