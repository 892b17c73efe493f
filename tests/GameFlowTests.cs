using System.Collections.Generic;
using System.Linq;
using GogGalaxy;
using UnityEngine;
using Xunit;

// The game's flow in a London game (and the tutorial), started and played by the player's mouse and keys: the week's
// new asset, tips and the tutorial's scenario, game over and its record, and the statistics screen.
public class GameFlowTests
{
	private static List<Station> Stations(Game game)
	{
		return Enumerable.Range(0, game.City.StationCount).Select(game.City.GetStation).ToList();
	}

	// Where a station sits on the screen, in the player's pixels.
	private static Vector2 At(Game game, Station station)
	{
		return At(game, station.Position);
	}

	private static Vector2 At(Game game, Vector2 position)
	{
		return TestProgram.OnScreen(game.City.CityLayer.StationLayer, position);
	}

	// Stations on no line get a new line through them, from the nearest station on a line (as far as lines last).
	private static void ConnectNewStations(Game game)
	{
		List<Station> loose = Stations(game).Where(s => s.LineCount == 0).ToList();
		if (loose.Count == 0)
		{
			return;
		}
		Station current = Stations(game).Where(s => s.LineCount > 0).OrderBy(s => (s.Position - loose[0].Position).sqrMagnitude).FirstOrDefault() ?? loose[0];
		List<Station> path = new List<Station> { current };
		loose.Remove(current);
		while (loose.Count > 0)
		{
			current = loose.OrderBy(s => (s.Position - current.Position).sqrMagnitude).First();
			loose.Remove(current);
			path.Add(current);
		}
		TestProgram.Drag(path.Select(s => At(game, s)).ToArray());
	}

	// A London game whose clock runs fast (the Right arrow, once the clock has started). Its random numbers are seeded,
	// so its stations spawn the same way each run: the tests' plain play loses some games before the week's end.
	internal static Game StartLondonFast()
	{
		TestProgram.AtHome();
		Random.InitState(7);
		Game game = TestProgram.StartLondon();
		TestProgram.Run(300);
		TestProgram.Press(KeyCode.RightArrow, 2);
		Assert.Same(TimeScale.Double, game.ScheduledTimeScale);
		return game;
	}

	internal static void RunUntil(System.Func<bool> condition, int maxFrames, System.Action everyHundred = null)
	{
		for (int frame = 0; frame < maxFrames && !condition(); frame += 100)
		{
			everyHundred?.Invoke();
			for (int i = 0; i < 100 && !condition(); i++)
			{
				TestProgram.Run(1);
			}
		}
		Assert.True(condition());
	}

	private static ExtendLineTip ExtendTip(Game game)
	{
		return TestProgram.Child<ExtendLineTip>(game.City.CityLayer.MessageLayer, tip => true);
	}

	// The game that Main's controller runs (Main names it nowhere public).
	private static Game CurrentGame()
	{
		const System.Reflection.BindingFlags Private = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
		object controller = typeof(Main).GetField("controller", Private).GetValue(Main.Instance);
		return (Game)controller.GetType().GetField("game", Private).GetValue(controller);
	}

	// The visible button that shows the icon.
	private static UI.LabelButton IconButton(FContainer within, UI.Icon.Type type)
	{
		return TestProgram.Child<UI.LabelButton>(within, button => button.isVisible && TestProgram.Child<UI.Icon>(button, icon => icon.IconType == type) != null);
	}

	[Fact]
	public void AtTheWeeksEndTheChosenAssetJoinsTheToolbarAndALocomotiveIsDraggedOntoALine()
	{
		Game game = StartLondonFast();
		RunUntil(() => game.Screen == GameScreen.NewAsset, 6000, () => ConnectNewStations(game));
		Assert.False(game.IsOver);
		TestProgram.Run(150);
		Assert.Contains("Week 2", TestProgram.Labels());
		Assert.Contains("You get a new locomotive.", TestProgram.Labels());

		// The locomotive first, then one of two upgrades: each joins the toolbar.
		TestProgram.Click("Locomotive", 150);
		Assert.Equal(1, game.AssetDatabase.GetAvailableAssets(AssetType.Locomotive));
		Assert.Contains("Choose one of these upgrades.", TestProgram.Labels());
		// The two are drawn at random from London's four: a tunnel when it is offered, else the first offered.
		Dictionary<string, AssetType> upgrades = new Dictionary<string, AssetType>
		{
			{ "Tunnel", AssetType.Crossing }, { "New line", AssetType.Line }, { "Carriage", AssetType.Carriage }, { "Interchange", AssetType.Interchange }
		};
		string upgrade = upgrades.Keys.First(TestProgram.Labels().Contains);
		int before = game.AssetDatabase.GetAvailableAssets(upgrades[upgrade]);
		TestProgram.Click(upgrade, 150);
		Assert.Equal(GameScreen.None, game.Screen);
		Assert.Equal(before + 1, game.AssetDatabase.GetAvailableAssets(upgrades[upgrade]));

		// The locomotive dragged from the toolbar onto a station of the first line: the line runs a second train.
		AssetToolbar toolbar = game.HudScreen.AssetPanel.GetToolbar(AssetToolbarContent.Asset);
		Line line = game.City.GetLine(0);
		int trains = line.TrainCount;
		Station station = Stations(game).First(s => s.IsConnectedToLine(line));
		TestProgram.Drag(new[] { TestProgram.OnScreen(toolbar.GetButton(AssetType.Locomotive)), At(game, station) });
		TestProgram.Run(30);
		Assert.Equal(trains + 1, line.TrainCount);
		Assert.Equal(0, game.AssetDatabase.GetAvailableAssets(AssetType.Locomotive));
		Assert.Contains("AssetBuilder: NewAsset(Locomotive", TestProgram.Log.ToString());
	}

	[Fact]
	public void TheTutorialsTipsShowAndItsScenarioMovesOnAsItsLinesAreDrawn()
	{
		// Options' Tutorial replays it, its tips required again.
		TestProgram.AtHome();
		TestProgram.Click("Options");
		TestProgram.Click("Tutorial", 300);
		RunUntil(() => Main.Instance.IsInGame, 600);
		Game game = CurrentGame();
		Assert.Equal("tutorial", game.City.Definition.Id);
		RunUntil(() => TestProgram.Labels().Contains("Release on another\\nstation to build the\\nline."), 1200);
		Assert.Contains("Drag from a station to\\nstart a line.", TestProgram.Labels());
		Assert.Equal(2, game.City.StationCount);

		// The first line, from the circle to the triangle: the build tip goes and a square station comes.
		TestProgram.Drag(new[] { At(game, game.City.GetStationById(0)), At(game, game.City.GetStationById(1)) });
		TestProgram.Run(60);
		Assert.Equal(1, game.City.LineCount);
		Assert.Equal(3, game.City.StationCount);
		Assert.DoesNotContain("Drag from a station to\\nstart a line.", TestProgram.Labels());

		// The extend tip drags from the line's free end to the square, its second time with both its texts. The line's
		// end at the circle, picked up and put back as that tip starts, gets the line a new one: the tip lands all the same.
		Line line = game.City.GetLine(0);
		Terminator CircleEnd() => line.GetTerminator(0).AnchoredStop.Station == game.City.GetStationById(0) ? line.GetTerminator(0) : line.GetTerminator(1);
		Terminator end = CircleEnd();
		RunUntil(() => ExtendTip(game) != null, 1800);
		ExtendLineTip first = ExtendTip(game);
		RunUntil(() => ExtendTip(game) != null && ExtendTip(game) != first, 1800);
		TestProgram.Drag(new[] { At(game, end.HandleCentre), At(game, end.HandleCentre + new Vector2(-30, 0)), At(game, end.HandleCentre) }, 5);
		Assert.DoesNotContain(end, new[] { line.GetTerminator(0), line.GetTerminator(1) });
		RunUntil(() => TestProgram.Labels().Contains("Release on a station\\nto connect it."), 1800);
		Assert.Contains("Drag the end of a line\\nto extend it.", TestProgram.Labels());

		// The line's end at the circle, dragged out and round to the square: the line takes it, the tip goes, the
		// HUD's assets show and stations spawn by themselves again.
		end = CircleEnd();
		TestProgram.Drag(new[] { At(game, end.HandleCentre), At(game, new Vector2(-200, -100)), At(game, game.City.GetStationById(2)) });
		TestProgram.Run(120);
		Assert.True(game.City.GetStationById(2).IsConnectedToLine(line));
		Assert.DoesNotContain("Drag the end of a line\\nto extend it.", TestProgram.Labels());
		Assert.Equal(3, Stations(game).Count(s => s.LineCount > 0));
		Assert.True(game.IsAutoStationSpawningEnabled);
		Assert.True(game.CanStationsOvercrowd);
	}

	[Fact]
	public void AnOvercrowdedStationEndsTheGameItsRecordReachesTheProfileAndLeaderboardAndMenuLeaves()
	{
		Game game = StartLondonFast();
		CityStatistics record = Profile.Instance.GetCityProfile("london").GetStatistics(game.Mode);
		int duration = record.TotalDuration;
		RunUntil(() => game.Screen == GameScreen.GameOver, 6000);
		Assert.True(game.IsOver);
		Assert.Contains("Station overflow; game over at station", TestProgram.Log.ToString());
		TestProgram.Run(300);
		List<string> labels = TestProgram.Labels();
		Assert.Contains("Game over", labels);
		Assert.Contains("Too many passengers waited at a station.", labels);
		Assert.Contains("Your metro carried " + game.Score + " passengers over " + game.City.Clock.Day + " days.", labels);
		Assert.Contains("Restart", labels);
		Assert.Contains("Continue in Endless mode", labels);
		Assert.Contains("Continue in Creative mode", labels);

		// The record: the profile's London statistics and the leaderboard's score for this player.
		Assert.Equal(duration + game.City.Clock.Day, record.TotalDuration);
		Leaderboard leaderboard = game.City.Definition.GetLeaderboard(game.Mode);
		Assert.Contains("GOGPlatform: Uploading " + game.Score + " in " + game.City.Clock.Day + " days to " + leaderboard.Id + ".", TestProgram.Log.ToString());
		Assert.Contains(Galaxy.DownloadScores(leaderboard.Id), score => score.PlayerId == Galaxy.PlayerId && score.Score >= game.Score);

		// Menu, clicked where the player sees it (the screen turned about the overcrowded station), leaves for the menu.
		Assert.InRange(TestProgram.Label("Game over").y, 0, Screen.height);
		Vector2 menu = TestProgram.Label("Menu");
		Assert.InRange(menu.y, 0, Screen.height);
		TestProgram.ClickAt(menu, 300);
		Assert.False(Main.Instance.IsInGame);
	}

	[Fact]
	public void AfterGameOverContinuingInEndlessModeGoesThroughTheSubscriptionGate()
	{
		Game game = StartLondonFast();
		RunUntil(() => game.Screen == GameScreen.GameOver, 6000);
		TestProgram.Run(300);
		TestProgram.Click("Continue in Endless mode", 30);

		// The gate: this version's subscription platform locks every city; the roadblock shows and, to one who is
		// no subscriber, the game stays over. A subscriber (as only a test makes one) plays on in Endless mode.
		Assert.Contains("SubscriptionPlatform: Showing the roadblock", TestProgram.Log.ToString());
		if (TestProgram.Log.ToString().Contains("subscribed: False"))
		{
			Assert.Contains("A subscription is needed to play this.", TestProgram.Labels());
			Assert.True(game.IsOver);
			Assert.Equal(GameScreen.GameOver, game.Screen);
			return;
		}
		TestProgram.Run(300);
		Assert.Equal(GameMode.ZEN, game.Mode);
		Assert.False(game.IsOver);
		Assert.Equal(GameScreen.None, game.Screen);
		float hour = game.City.Clock.GetAbsoluteHour(0.0f);
		TestProgram.Run(120);
		Assert.True(game.City.Clock.GetAbsoluteHour(0.0f) > hour);
	}

	[Fact]
	public void TheStatisticsGraphsShowTheGamesFigures()
	{
		Game game = StartLondonFast();
		RunUntil(() => game.Statistics.GetNumDays() > 5, 5000, () => ConnectNewStations(game));

		// The pause screen's statistics button: the first statistic's graph, a point per day; the mouse over the
		// last day's point tells its figure.
		TestProgram.Press(KeyCode.Escape, 90);
		UI.LabelButton button = IconButton(game.Layer, UI.Icon.Type.STATISTICS);
		TestProgram.ClickAt(TestProgram.OnScreen(button, button.Dimensions.center), 90);
		Assert.Equal(GameScreen.Statistics, game.Screen);
		Assert.Contains("StatisticsGraph: Building graph", TestProgram.Log.ToString());
		UI.StatisticsGraph graph = TestProgram.Child<UI.StatisticsGraph>(game.Layer, g => g.isVisible);
		Assert.NotNull(graph);
		int days = game.Statistics.GetNumDays();
		Assert.Contains("Daily trips", TestProgram.Labels());
		Assert.Contains("Average waiting time", TestProgram.Labels());
		TestProgram.Run(60);

		// The graph's points are its dots; the mouse over the last one tells that day's figure.
		List<FNode> dots = Enumerable.Range(0, graph.GetChildCount()).Select(graph.GetChildAt).Where(node => node is FInstancedGeoSprite).ToList();
		dots.RemoveAt(dots.Count - 1);
		Assert.Equal(days, dots.Count);
		FNode last = dots.OrderBy(dot => dot.x).Last();
		Vector2 at = TestProgram.OnScreen(last);
		Host.SetMouse(at.x, at.y, null);
		TestProgram.Run(30);
		string figure = "Day " + dots.Count + "\\n" + graph.GetValueAsString(dots.Count - 1);
		Assert.Contains(TestProgram.Labels(), label => label.StartsWith(figure));

		// Back to the game.
		for (int i = 0; i < 3 && game.Screen != GameScreen.None; i++)
		{
			TestProgram.Back();
		}
		Assert.Equal(GameScreen.None, game.Screen);
	}
}
