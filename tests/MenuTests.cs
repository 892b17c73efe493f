using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// The menu's jobs (Menu.CreateScreens builds the screens, Menu.SetOption moves between them along the menu city's
// transitions), each from the Home screen, driven by the player's mouse and keys and read as the player's `show` reads.
public class MenuTests
{
	[Fact]
	public void HomeButtonsReachTheirScreensAndExitQuits()
	{
		MenuProgram.StartAtHome();
		Assert.Contains("Mini Metr", MenuProgram.Labels());

		MenuProgram.Click("Options");
		Assert.Contains("Night mode", MenuProgram.Labels());
		MenuProgram.Back();

		MenuProgram.Click("Daily Challenge");
		Assert.Contains("Today", MenuProgram.Labels());
		MenuProgram.Back();

		MenuProgram.Click("Play");
		Assert.Contains("London", MenuProgram.Labels());
		MenuProgram.Back();

		MenuProgram.ClickAt(985, 50);   // the studio's sigil, bottom right
		Assert.Contains("We make small games about big systems.", MenuProgram.Labels());
		MenuProgram.Back();

		MenuProgram.ClickAt(50, 733);   // the back arrow, top left
		Assert.Contains("Programming", MenuProgram.Labels());
		MenuProgram.Back();

		Assert.Contains("Play", MenuProgram.Labels());
		MenuProgram.Click("Exit");
		MenuProgram.Run(60);
		Assert.True(Host.QuitRequested);
		Host.QuitRequested = false;
	}
}

// The program as the player starts it, once per process (its singletons live once): an empty data folder but for
// the profile, written by Profile, that says the tutorial has been played, so Main opens the menu. A later test comes
// back to the menu the way a game goes back to it (Main.StartMenu).
static class MenuProgram
{
	private const float FrameStep = 1.0f / 60.0f;

	public static void StartAtHome()
	{
		if (Main.Instance == null)
		{
			Host.PersistentDataPath = Path.Combine(Path.GetTempPath(), "menu-tests-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(Host.PersistentDataPath);
			Profile.Instance.HasPlayedTutorial = true;
			Profile.Instance.Save();
			new GameObject("Main").AddComponent<Main>();
		}
		else
		{
			Main.Instance.StartMenu();
		}
		Run(60);
	}

	public static void Run(int frames)
	{
		for (int i = 0; i < frames; i++)
		{
			Host.Frame(FrameStep);
		}
	}

	// The visible labels' texts, as `show` lists them.
	public static List<string> Labels()
	{
		List<string> texts = new List<string>();
		foreach (string line in Futile.DescribeLabels())
		{
			texts.Add(line.Split(' ', 3)[2]);
		}
		return texts;
	}

	// Presses and releases the mouse on the label showing the text, then lets the screen's transition run.
	public static void Click(string text)
	{
		foreach (string line in Futile.DescribeLabels())
		{
			string[] words = line.Split(' ', 3);
			if (words[2] == text)
			{
				ClickAt(float.Parse(words[0]) + 10.0f, float.Parse(words[1]));
				return;
			}
		}
		throw new InvalidOperationException("No label \"" + text + "\" on the screen: " + string.Join(", ", Labels()));
	}

	public static void ClickAt(float x, float y)
	{
		Host.SetMouse(x, y, true);
		Run(2);
		Host.SetMouse(x, y, false);
		Run(150);
	}

	public static void Press(KeyCode key)
	{
		Host.PressKey(key);
		Run(150);
	}

	public static void Back()
	{
		Press(KeyCode.Escape);
	}
}
