using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// A game in "london", started as the menu's city screen starts one, played by the player's mouse and keys.
public class GameTests
{
	// A click on the HUD's back button (the arrow at its top left) pauses.
	private static void Pause(Game game)
	{
		UI.Panel backPanel = TestProgram.Child<UI.Panel>(game.HudScreen.Frame, panel => panel.GetType() == typeof(UI.Panel));
		TestProgram.ClickAt(TestProgram.OnScreen(TestProgram.Child<UI.IconButton>(backPanel, button => true)), 90);
	}

	private static float HoursIn(Game game, int frames)
	{
		float before = game.City.Clock.GetAbsoluteHour(0.0f);
		TestProgram.Run(frames);
		return game.City.Clock.GetAbsoluteHour(0.0f) - before;
	}

	[Fact]
	public void TheClockPausesAndSpeedsUpByKeysAndItsButtons()
	{
		Game game = TestProgram.StartLondon();
		ClockWidget clock = game.HudScreen.ClockWidget;
		// The clock shows once the first day is past noon (the game's clock starts on the music's next pulse).
		GameFlowTests.RunUntil(() => clock.isVisible, 1200);
		TestProgram.Run(60);
		Assert.Contains(Futile.DescribeLabels(), label => label.EndsWith(" Mon") || label.EndsWith(" Tue"));
		float normal = HoursIn(game, 60);
		Assert.True(normal > 1.0f);

		// Space pauses and resumes, Right runs fast (twice the hours once the next pulse comes), Left runs normal.
		TestProgram.Press(KeyCode.Space, 2);
		Assert.True(game.IsPaused);
		Assert.Equal(0.0f, HoursIn(game, 60));
		TestProgram.Press(KeyCode.Space, 2);
		Assert.False(game.IsPaused);
		TestProgram.Press(KeyCode.RightArrow, 2);
		TestProgram.Run(120);
		Assert.InRange(HoursIn(game, 60) / normal, 1.9f, 2.1f);
		TestProgram.Press(KeyCode.LeftArrow, 2);
		TestProgram.Run(120);
		Assert.InRange(HoursIn(game, 60) / normal, 0.95f, 1.05f);

		// A click on the clock opens its buttons; the pause button pauses, 3 runs fast, 2 runs normal.
		TestProgram.ClickAt(TestProgram.OnScreen(clock), 2);
		TestProgram.Run(120);
		Assert.True(clock.AreVCRControlsVisible);
		TestProgram.ClickAt(TestProgram.OnScreen(TestProgram.Child<VCRButton>(clock, button => button.Type == VCRButtonType.PAUSE)), 2);
		Assert.True(game.IsPaused);
		TestProgram.Press(KeyCode.Alpha3, 2);
		Assert.False(game.IsPaused);
		Assert.Same(TimeScale.Double, game.ScheduledTimeScale);
		TestProgram.Press(KeyCode.Alpha2, 2);
		Assert.Same(TimeScale.Single, game.ScheduledTimeScale);
		TestProgram.Press(KeyCode.Alpha1, 2);
		Assert.True(game.IsPaused);
	}

	[Fact]
	public void PauseResumesRestartsAndExitsToTheMenuWhereTheGameResumes()
	{
		Game game = TestProgram.StartLondon();
		TestProgram.Run(400);

		// The HUD's back pauses: the pause screen's choices show.
		Pause(game);
		Assert.Equal(GameScreen.Pause, game.Screen);
		Assert.True(game.IsPaused);
		TestProgram.ClickAt(TestProgram.Label("Resume", game.Layer), 2);
		TestProgram.Run(90);
		Assert.Equal(GameScreen.None, game.Screen);
		Assert.False(game.IsPaused);

		// Restart: the same city from its first morning.
		float hour = game.City.Clock.GetAbsoluteHour(0.0f);
		Pause(game);
		TestProgram.ClickAt(TestProgram.Label("Restart", game.Layer), 2);
		TestProgram.Run(90);
		Assert.Equal(GameScreen.None, game.Screen);
		Assert.True(game.City.Clock.GetAbsoluteHour(0.0f) < hour);
		// The timelapse's city, made anew, stays silent as the first one did.
		Assert.False(game.Movie.RenderCity.IsSchedulingAudioEvents);

		// Exit to the menu archives the game; Home's Resume plays it on.
		TestProgram.Run(300);
		Pause(game);
		TestProgram.ClickAt(TestProgram.Label("Exit to menu", game.Layer), 2);
		TestProgram.Run(120);
		Assert.False(Main.Instance.IsInGame);
		Assert.True(File.Exists(Path.Combine(Host.PersistentDataPath, "game.archive")));
		Assert.Equal("london", Profile.Instance.LocalSavedGame.City.Definition.Id);
		TestProgram.Press(KeyCode.Escape, 2);
		TestProgram.Run(120);
		TestProgram.ClickAt(TestProgram.Label("Resume"), 2);
		TestProgram.Run(300);   // the menu city's home-game transition first
		Assert.True(Main.Instance.IsInGame);
		Assert.True(TestProgram.Labels().Contains("Mon"));
		TestProgram.Press(KeyCode.Escape, 2);
		TestProgram.Run(90);
		TestProgram.ClickAt(TestProgram.Label("Exit to menu"), 2);
		TestProgram.Run(120);
		Assert.False(Main.Instance.IsInGame);
	}
}
