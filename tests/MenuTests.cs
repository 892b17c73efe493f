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
		TestProgram.AtHome();
		Assert.Contains("Mini Metr", TestProgram.Labels());

		TestProgram.Click("Options");
		Assert.Contains("Night mode", TestProgram.Labels());
		TestProgram.Back();

		TestProgram.Click("Daily Challenge");
		Assert.Contains("Today", TestProgram.Labels());
		TestProgram.Back();

		TestProgram.Click("Play");
		Assert.Contains("London", TestProgram.Labels());
		TestProgram.Back();

		TestProgram.ClickAt(new Vector2(985, 50));   // the studio's sigil, bottom right
		Assert.Contains("We make small games about big systems.", TestProgram.Labels());
		TestProgram.Back();

		TestProgram.ClickAt(new Vector2(50, 733));   // the back arrow, top left
		Assert.Contains("Programming", TestProgram.Labels());
		TestProgram.Back();

		// Exit quits the program (which no test after could leave): clicked in the program as the player starts it again.
		Assert.Contains("Play", TestProgram.Labels());
		TestProgram.Again again = new TestProgram.Again();
		again.ClickAt("Exit", TestProgram.Label("Exit"));
		again.Run(60);
		Assert.True(again.QuitRequested);
	}

	[Fact]
	public void CityAndModeLeadThroughTheSubscriptionGateToAGame()
	{
		TestProgram.AtHome();
		GameMode mode = Profile.Instance.GameMode;
		TestProgram.Click("Play");
		Assert.Contains("London", TestProgram.Labels());
		TestProgram.Press(KeyCode.RightArrow);
		TestProgram.Press(KeyCode.LeftArrow);

		TestProgram.Press(KeyCode.DownArrow);
		TestProgram.Click("Extreme");
		Assert.Equal(GameMode.EXTREME, Profile.Instance.GameMode);
		TestProgram.Back();

		// A city that the game's own unlock rules lock (canberra until London's day 30): its button carries the padlock
		// and what unlocks it, and Play goes nowhere, not even to the subscription gate.
		TestProgram.Press(KeyCode.RightArrow);
		Assert.Contains("Canberra", TestProgram.Labels());
		Assert.Contains("Play 30 days to\\nunlock.", TestProgram.Labels());
		TestProgram.Press(KeyCode.Return, 330);
		Assert.DoesNotContain("SubscriptionPlatform: Showing the roadblock", TestProgram.Log.ToString());
		Assert.False(Main.Instance.IsInGame);
		TestProgram.Press(KeyCode.LeftArrow);

		// London goes to the gate, which holds one who is no subscriber (as the program starts, whatever a test before made).
		typeof(DefaultSubscriptionPlatform).GetField("hasSubscription", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
			.SetValue(Main.Instance.SubscriptionPlatform, false);
		TestProgram.Press(KeyCode.Return);
		Assert.Contains("A subscription is needed to play this.", TestProgram.Labels());
		Assert.False(Main.Instance.IsInGame);

		// A subscriber (made as only a test can) goes through: the menu city carries the game in along "city-game".
		((DefaultSubscriptionPlatform)Main.Instance.SubscriptionPlatform).AddSubscription();
		Host.PressKey(KeyCode.Return);
		TestProgram.Run(30);
		Assert.False(Main.Instance.IsInGame);
		TestProgram.Run(300);
		Assert.True(Main.Instance.IsInGame);
		Assert.Contains("GameController: Starting EXTREME game on london.", TestProgram.Log.ToString());
		// The other tests' games are played in the mode chosen before.
		Profile.Instance.GameMode = mode;
	}

	[Fact]
	public void OptionsChangeTheSettingsAndSaveThemOnLeaving()
	{
		TestProgram.AtHome();
		bool nightMode = Profile.Instance.IsNightModeOn;
		bool colorblindMode = Profile.Instance.IsColorblindModeOn;
		TestProgram.Click("Options");
		TestProgram.Click("Colorblind mode");
		Vector2 audio = TestProgram.Label("Full");
		TestProgram.ClickAt(new Vector2(audio.x - 123.0f, audio.y));   // the audio setting's left arrow
		Assert.Contains("Minimal", TestProgram.Labels());
		TestProgram.Click("Night mode");
		// Language: of the locales shipped only English is selectable, so its select offers nothing else to change to.
		Assert.Contains("English", TestProgram.Labels());

		// Resolution: the select's right arrow, then the screen's timer applies it through Main.SetResolution.
		Vector2 resolution = TestProgram.Label("1024x768");
		TestProgram.ClickAt(new Vector2(resolution.x + 123.0f, resolution.y), 300);   // the resolution's right arrow
		Assert.Equal((1280, 800), (Screen.width, Screen.height));
		JSON.Dictionary local = (JSON.Dictionary)JSON.LoadFromString(File.ReadAllText(Path.Combine(Host.PersistentDataPath, "local.json")));
		Assert.Equal((1280, 800), (local.GetInt("screenWidth", 0), local.GetInt("screenHeight", 0)));
		// The next start opens at that size.
		Assert.Equal((1280, 800), new TestProgram.Again().ScreenSize);
		// Back to the size the other tests click on.
		resolution = TestProgram.Label("1280x800");
		TestProgram.ClickAt(new Vector2(resolution.x - 123.0f, resolution.y), 300);
		Assert.Equal((1024, 768), (Screen.width, Screen.height));
		TestProgram.Back();

		// Read back as the next start reads it.
		ProfileData saved = ProfileData.FromJSON(File.ReadAllBytes(Path.Combine(Host.PersistentDataPath, "profile.json")));
		Assert.Equal(!nightMode, saved.IsNightModeOn);
		Assert.Equal(!colorblindMode, saved.IsColorblindModeOn);
		Assert.True(saved.IsAudioOn && saved.IsAudioMinimal);
	}

	[Fact]
	public void NightModeRepaintsTheMenuAtOnce()
	{
		TestProgram.AtHome();
		TestProgram.Click("Options");
		CircadianColor background = ThemeDatabase.Instance.MenuTheme.BackgroundColor;
		bool nightMode = Profile.Instance.IsNightModeOn;
		TestProgram.Click("Night mode");
		Assert.Equal(nightMode ? background.DayColor : background.NightColor, (Color32)Futile.instance.camera.backgroundColor);
		TestProgram.Click("Night mode");
		Assert.Equal(nightMode ? background.NightColor : background.DayColor, (Color32)Futile.instance.camera.backgroundColor);
		TestProgram.Back();
	}
}
