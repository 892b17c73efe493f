using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// A game in "london", started as the menu's city screen starts one, played by the player's mouse and keys.
public class GameTests
{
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
		City city = new City(CityDatabase.Instance["london"], null, 0, false, true);
		Game game = new Game(Profile.Instance.GameMode, null, city, null, false);
		Main.Instance.StartGame(game);
		Frames(10);
		return game;
	}

	private static void Frames(int count)
	{
		for (int i = 0; i < count; i++)
		{
			Host.Frame(1.0f / 60.0f);
		}
	}

	// Where a node sits on the screen, in the player's pixels (as "show" reports labels; Main sets the origin at the centre).
	private static Vector2 OnScreen(FNode node)
	{
		Vector2 global = node.LocalToGlobal(Vector2.zero);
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
}
