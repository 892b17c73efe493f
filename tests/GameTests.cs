using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// A game in "london", started as the menu's city screen starts one, played by the player's mouse and keys.
public class GameTests
{
	// A London game, as the city screen's Play starts one from the menu (Menu.StartGame with the transitions skipped).
	private static Game StartLondon()
	{
		if (Main.Instance == null)
		{
			Host.PersistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(Host.PersistentDataPath);
			File.WriteAllBytes(Path.Combine(Host.PersistentDataPath, "profile.json"), System.Text.Encoding.Unicode.GetBytes("{\"tutorial\": true}"));
			new GameObject("Main").AddComponent<Main>();
			Frames(10);
		}
		if (current != null && Main.Instance.IsInGame)
		{
			// The last test's game goes back to the menu as the pause screen's Exit takes it there.
			current.OnExitToMenu();
			Frames(120);
		}
		City city = new City(CityDatabase.Instance["london"], null, 0, false, true);
		Game game = new Game(Profile.Instance.GameMode, null, city, null, false);
		Main.Instance.StartGame(game);
		Frames(10);
		current = game;
		return game;
	}

	private static Game current;

	// A click on the HUD's back button (the arrow at its top left) pauses.
	private static void Pause(Game game)
	{
		UI.Panel backPanel = Child<UI.Panel>(game.HudScreen.Frame, panel => panel.GetType() == typeof(UI.Panel));
		Click(OnScreen(Child<UI.IconButton>(backPanel, button => true)));
		Frames(90);
	}

	private static bool HasLabel(string text)
	{
		return Futile.DescribeLabels().Exists(line => line.Split(' ', 3)[2] == text);
	}

	private static void Frames(int count)
	{
		for (int i = 0; i < count; i++)
		{
			Host.Frame(1.0f / 60.0f);
		}
	}

	// Where a node sits on the screen, in the player's pixels (as "show" reports labels; Main sets the origin at the centre).
	private static Vector2 OnScreen(FNode node, Vector2 local = default)
	{
		Vector2 global = node.LocalToGlobal(local);
		return new Vector2(global.x * Futile.displayScale + 0.5f * Futile.screen.pixelWidth,
			global.y * Futile.displayScale + 0.5f * Futile.screen.pixelHeight);
	}

	private static void Click(Vector2 at)
	{
		Host.SetMouse(at.x, at.y, true);
		Frames(2);
		Host.SetMouse(at.x, at.y, false);
		Frames(2);
	}

	private static void Key(KeyCode key)
	{
		Host.PressKey(key);
		Frames(2);
	}

	private static float HoursIn(Game game, int frames)
	{
		float before = game.City.Clock.GetAbsoluteHour(0.0f);
		Frames(frames);
		return game.City.Clock.GetAbsoluteHour(0.0f) - before;
	}

	private static T Child<T>(FContainer container, Predicate<T> match) where T : FNode
	{
		for (int i = 0; i < container.GetChildCount(); i++)
		{
			if (container.GetChildAt(i) is T node && match(node))
			{
				return node;
			}
			if (container.GetChildAt(i) is FContainer inner && Child(inner, match) is T found)
			{
				return found;
			}
		}
		return null;
	}

	[Fact]
	public void TheClockPausesAndSpeedsUpByKeysAndItsButtons()
	{
		Game game = StartLondon();
		Frames(400);
		ClockWidget clock = game.HudScreen.ClockWidget;
		Assert.Contains(Futile.DescribeLabels(), label => label.EndsWith(" Mon") || label.EndsWith(" Tue"));
		float normal = HoursIn(game, 60);
		Assert.True(normal > 1.0f);

		// Space pauses and resumes, Right runs fast (twice the hours once the next pulse comes), Left runs normal.
		Key(KeyCode.Space);
		Assert.True(game.IsPaused);
		Assert.Equal(0.0f, HoursIn(game, 60));
		Key(KeyCode.Space);
		Assert.False(game.IsPaused);
		Key(KeyCode.RightArrow);
		Frames(120);
		Assert.InRange(HoursIn(game, 60) / normal, 1.9f, 2.1f);
		Key(KeyCode.LeftArrow);
		Frames(120);
		Assert.InRange(HoursIn(game, 60) / normal, 0.95f, 1.05f);

		// A click on the clock opens its buttons; the pause button pauses, 3 runs fast, 2 runs normal.
		Click(OnScreen(clock));
		Frames(120);
		Assert.True(clock.AreVCRControlsVisible);
		Click(OnScreen(Child<VCRButton>(clock, button => button.Type == VCRButtonType.PAUSE)));
		Assert.True(game.IsPaused);
		Key(KeyCode.Alpha3);
		Assert.False(game.IsPaused);
		Assert.Same(TimeScale.Double, game.ScheduledTimeScale);
		Key(KeyCode.Alpha2);
		Assert.Same(TimeScale.Single, game.ScheduledTimeScale);
		Key(KeyCode.Alpha1);
		Assert.True(game.IsPaused);
	}

	// The middle of the visible label with this text, on the screen (where the player would click it).
	private static Vector2 Label(string text, FContainer within = null)
	{
		foreach (FContainer root in within != null ? new[] { within } : new FContainer[] { Main.Instance.Scene.CityStage, Main.Instance.Scene.OverlayStage })
		{
			FLabel label = FindLabel(root, text);
			if (label != null)
			{
				return OnScreen(label, label.textRect.center);
			}
		}
		throw new Xunit.Sdk.XunitException("No label \"" + text + "\" on the screen: " + string.Join(" | ", Futile.DescribeLabels()));
	}

	private static FLabel FindLabel(FContainer container, string text)
	{
		for (int i = 0; i < container.GetChildCount(); i++)
		{
			FNode node = container.GetChildAt(i);
			if (!node.isVisible || node.alpha <= 0)
			{
				continue;
			}
			FLabel found = node is FLabel label && label.GetText() == text ? label : node is FContainer inner ? FindLabel(inner, text) : null;
			if (found != null)
			{
				return found;
			}
		}
		return null;
	}

	[Fact]
	public void PauseResumesRestartsAndExitsToTheMenuWhereTheGameResumes()
	{
		Game game = StartLondon();
		Frames(400);

		// The HUD's back pauses: the pause screen's choices show.
		Pause(game);
		Assert.Equal(GameScreen.Pause, game.Screen);
		Assert.True(game.IsPaused);
		Click(Label("Resume", game.Layer));
		Frames(90);
		Assert.Equal(GameScreen.None, game.Screen);
		Assert.False(game.IsPaused);

		// Restart: the same city from its first morning.
		float hour = game.City.Clock.GetAbsoluteHour(0.0f);
		Pause(game);
		Click(Label("Restart", game.Layer));
		Frames(90);
		Assert.Equal(GameScreen.None, game.Screen);
		Assert.True(game.City.Clock.GetAbsoluteHour(0.0f) < hour);

		// Exit to the menu archives the game; Home's Resume plays it on.
		Frames(300);
		Pause(game);
		Click(Label("Exit to menu", game.Layer));
		Frames(120);
		Assert.False(Main.Instance.IsInGame);
		Assert.True(File.Exists(Path.Combine(Host.PersistentDataPath, "game.archive")));
		Assert.Equal("london", Profile.Instance.LocalSavedGame.City.Definition.Id);
		Key(KeyCode.Escape);
		Frames(120);
		Click(Label("Resume"));
		Frames(200);
		Assert.True(Main.Instance.IsInGame);
		Assert.True(HasLabel("Mon"));
		current = null;
		Key(KeyCode.Escape);
		Frames(90);
		Click(Label("Exit to menu"));
		Frames(120);
		Assert.False(Main.Instance.IsInGame);
	}
}
