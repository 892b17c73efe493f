using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The menu's other screens (FAQ, achievements, leaderboards, daily challenge, credits, studio, resume and the screens
// only some platforms show), each from the Home screen, driven by the player's mouse and keys and read as `show` reads.
public class MenuScreensTests
{
	[Fact]
	public void FAQPagesTurnAndTheirDemonstrationRuns()
	{
		TestProgram.AtHome();
		TestProgram.Click("Options");
		TestProgram.Click("Guide");
		Assert.Contains("Welcome", TestProgram.Labels());

		// Each page's demonstration builds and edits lines in the live "faq" city while the pages turn (Right), round
		// to the first again.
		City faq = UI.FAQInfoPanel.City;
		string[] titles = { "Your metro", "Building lines", "Extending lines", "Rerouting lines", "Loops", "Upgrades", "Overcrowding", "Welcome" };
		int pagesWithLines = 0;
		foreach (string title in titles)
		{
			TestProgram.Press(KeyCode.RightArrow, 300);
			Assert.Contains(title, TestProgram.Labels());
			pagesWithLines += faq.LineCount > 0 && faq.GetLine(0).LiveLinkCount > 0 ? 1 : 0;
		}
		Assert.True(pagesWithLines >= 5, pagesWithLines + " pages showed a line");
		Assert.True(faq.PeepCount > 0);

		TestProgram.Press(KeyCode.LeftArrow);
		Assert.Contains("Overcrowding", TestProgram.Labels());
		TestProgram.Back();
		Assert.Contains("Night mode", TestProgram.Labels());
		TestProgram.Back();
	}

	[Fact]
	public void AchievementsListWithTheirStateAndPlayStartsAGameForTheChosenOne()
	{
		TestProgram.AtHome();
		Profile.Instance.CompleteAchievement("london3");   // as a game that carried 1000 passengers does
		TestProgram.Click("Play");
		TestProgram.Press(KeyCode.DownArrow);
		TestProgram.Click("Classic");   // London's achievements are for the classic mode
		TestProgram.Back();
		TestProgram.Press(KeyCode.A);
		Assert.Contains("Challenge", TestProgram.Labels());
		Assert.Contains("Carry 300 passengers in London.", TestProgram.Labels());
		Assert.Contains("Keep London's metro running for 30 days.", TestProgram.Labels());
		Assert.NotNull(TestProgram.Child<UI.Icon>(Main.Instance.Scene.CityStage, icon => icon.IconType == UI.Icon.Type.TICK && icon.isVisible));

		TestProgram.Click("Keep London's metro running for 30 days.");
		TestProgram.Press(KeyCode.Return, 400);
		Assert.True(Main.Instance.IsInGame);
		Assert.Contains("GameController: Starting CLASSIC game on london.", TestProgram.Log.ToString());
		Assert.NotNull(TestProgram.Child<UI.ChallengeModeButton>(Main.Instance.Scene.OverlayStage, button => button.isVisible));
	}

	[Fact]
	public void AGameLeftForTheMenuResumesFromHome()
	{
		// Left on its Tuesday (the clock run fast by its key).
		Game game = TestProgram.StartLondon();
		TestProgram.Run(300);
		TestProgram.Press(KeyCode.RightArrow, 2);
		GameFlowTests.RunUntil(() => game.City.Clock.DayOfTheWeek != 0, 3000);
		TestProgram.AtHome();   // leaves the game by its pause screen's exit to the menu, which archives it
		Assert.False(Main.Instance.IsInGame);
		Assert.Equal("london", Profile.Instance.LocalSavedGame.City.Definition.Id);

		TestProgram.Click("Resume", 30);
		Assert.False(Main.Instance.IsInGame);   // the menu city's home-game transition carries the game in first
		TestProgram.Run(300);
		Assert.True(Main.Instance.IsInGame);
		Assert.Contains("Tue", TestProgram.Labels());
		Assert.Matches("GameController: Starting [A-Z]+ game on london.", TestProgram.Log.ToString());
	}

	[Fact]
	public void TheLeaderboardShowsTheCitysScoresAndItsFiltersSwitch()
	{
		TestProgram.AtHome();
		// Other players' scores, as the service (the GOG stand-in's files in the data folder) holds them.
		string id = CityDatabase.Instance["london"].GetLeaderboardId(Profile.Instance.GameMode);
		string scores = Path.Combine(Host.PersistentDataPath, "galaxy", "leaderboards", id + ".txt");
		for (int i = 1; i <= 20; i++)
		{
			File.AppendAllText(scores, "rider" + i + "\tRider" + i + "\t" + (i * 100000) + "\t" + i + "\n");
		}
		CityDatabase.Instance["london"].GetLeaderboard(Profile.Instance.GameMode).UploadScore(1, 1);   // as a game's end does
		TestProgram.Click("Play");
		TestProgram.Press(KeyCode.UpArrow);
		Assert.Contains("Passengers", TestProgram.Labels());
		Assert.Contains("You (Bottom 5%)", TestProgram.Labels());
		Assert.DoesNotContain("Rider20", TestProgram.Labels());   // around the player: the best are out of reach
		Assert.Contains("Rider1", TestProgram.Labels());

		UI.IconCircleRadioButton global = TestProgram.Child<UI.IconCircleRadioButton>(Main.Instance.Scene.CityStage,
			button => TestProgram.Child<UI.Icon>(button, icon => icon.IconType == UI.Icon.Type.GLOBE) != null);
		TestProgram.ClickAt(TestProgram.OnScreen(global), 30);
		Assert.Contains("Rider20", TestProgram.Labels());
		Assert.Contains("2000000 ", TestProgram.Labels());
		Assert.Contains("You (Bottom 5%)", TestProgram.Labels());
		TestProgram.Back();
		TestProgram.Back();
	}

	[Fact]
	public void TheDailyChallengeShowsItsLeaderboardAndPlayGoesThroughItsGate()
	{
		TestProgram.AtHome();
		TestProgram.Click("Daily Challenge");
		DailyChallenge challenge = DailyChallenge.Instance;
		Assert.Contains("Today", TestProgram.Labels());
		Assert.Contains(LocaleDatabase.Instance.CurrentLocale.GetString(challenge.City.NameId).localString, TestProgram.Labels());
		Assert.Contains(challenge.Mode == GameMode.EXTREME ? "Extreme" : "Classic", TestProgram.Labels());

		// Its leaderboard (Up): the week's days from Monday, today's raised.
		TestProgram.Press(KeyCode.UpArrow);
		Assert.Contains("Passengers", TestProgram.Labels());
		string today = System.DateTime.UtcNow.ToString("ddd", System.Globalization.CultureInfo.InvariantCulture);
		Assert.True(TestProgram.Label(today).y > TestProgram.Label(today == "Mon" ? "Tue" : "Mon").y, today + " stands out");
		TestProgram.Back();

		// Compete: the gate shows its roadblock; a subscriber (MenuTests makes one; it lasts) goes through.
		TestProgram.Press(KeyCode.Return, 30);
		Assert.Contains("A subscription is needed to play this.", TestProgram.Labels());
		((DefaultSubscriptionPlatform)Main.Instance.SubscriptionPlatform).AddSubscription();
		if (TestProgram.Log.ToString().Contains("Showing the roadblock, subscribed: False"))
		{
			TestProgram.Press(KeyCode.Return, 30);
		}
		TestProgram.Run(300);
		Assert.True(Main.Instance.IsInGame);
		Assert.Contains("GameController: Starting " + challenge.Mode + " game on " + challenge.CityId + ".", TestProgram.Log.ToString());
	}

	[Fact]
	public void TheCreditsShowAndTheirSigilStartsAGameInCanberra()
	{
		TestProgram.AtHome();
		TestProgram.ClickAt(new Vector2(50, 733));   // the back arrow, top left
		Assert.Contains("Programming", TestProgram.Labels());
		Assert.Contains("Very special thanks", TestProgram.Labels());

		// The sigil shows from the second visit on.
		TestProgram.Back();
		TestProgram.ClickAt(new Vector2(50, 733));
		UI.SigilButton sigil = TestProgram.Child<UI.SigilButton>(Main.Instance.Scene.CityStage, button => button.isVisible);
		TestProgram.ClickAt(TestProgram.OnScreen(sigil), 400);
		Assert.True(Main.Instance.IsInGame);
		Assert.Matches("GameController: Starting (ZEN|CLASSIC) game on canberra.", TestProgram.Log.ToString());
	}

	// The menu that Main's controller runs (nothing in the program hands it out).
	private static MenuController TheMenuController()
	{
		return (MenuController)typeof(Main).GetField("controller", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(Main.Instance);
	}

	private static Menu TheMenu()
	{
		return (Menu)typeof(MenuController).GetField("menu", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(TheMenuController());
	}

	private static UI.Button IconButton(UI.Icon.Type type)
	{
		return TestProgram.Child<UI.Button>(Main.Instance.Scene.CityStage,
			button => button.isVisible && TestProgram.Child<UI.Icon>(button, icon => icon.IconType == type) != null);
	}

	[Fact]
	public void TheStudiosLinksOpenAndItsNewsletterPromptReportsAnEmptyAddress()
	{
		TestProgram.AtHome();
		TestProgram.ClickAt(new Vector2(985, 50));   // the studio's sigil, bottom right
		Assert.Contains("We make small games about big systems.", TestProgram.Labels());
		TestProgram.Click("Sign up", 10);
		TestProgram.ClickAt(TestProgram.OnScreen(IconButton(UI.Icon.Type.FACEBOOK)), 10);
		TestProgram.ClickAt(TestProgram.OnScreen(IconButton(UI.Icon.Type.TWITTER)), 10);
		Assert.Contains("Application.OpenURL: https://studio.example/#email-signup", TestProgram.Log.ToString());
		Assert.Contains("Application.OpenURL: https://facebook.com/examplestudio/", TestProgram.Log.ToString());
		Assert.Contains("Application.OpenURL: https://twitter.com/MiniMetroGame", TestProgram.Log.ToString());

		// The newsletter prompt, which the studio makes only where a touch keyboard is (not on this platform), opened
		// as the studio's Sign up opens it there.
		Menu menu = TheMenu();
		StudioScreen studio = (StudioScreen)menu.GetScreen(MenuOption.Studio);
		var prompt = new UI.TouchKeyboardPromptScreen(menu, studio.Scale, StringId.ENTER_EMAIL_PROMPT,
			(UI.TouchKeyboardPromptScreen.OnKeyboardDone)System.Delegate.CreateDelegate(typeof(UI.TouchKeyboardPromptScreen.OnKeyboardDone), studio, "PostEmailAddress"));
		prompt.Show();
		TestProgram.Run(30);
		Assert.Contains("Enter your email address", TestProgram.Labels());
		Host.TypeOnKeyboard("");
		TestProgram.Run(30);
		Assert.Contains("That email address is not valid.", TestProgram.Labels());
		Assert.DoesNotContain("Enter your email address", TestProgram.Labels());
		Assert.Null(menu.ModalScreen);
		prompt.Release();
		TestProgram.Back();
	}

	[Fact]
	public void TheScreensOnlySomePlatformsShowOpenAsTheMenuJoinsThem()
	{
		// A game saved here, read back as another device's game would come (the resume screen lists those).
		TestProgram.StartLondon();
		TestProgram.Run(60);
		TestProgram.AtHome();
		using (BinaryReader reader = new BinaryReader(File.OpenRead(Path.Combine(Host.PersistentDataPath, "game.archive"))))
		{
			Profile.Instance.ForeignSavedGames.Add(GameArchive.FromStream(reader));
		}

		// This platform has no UGC, no foreign archives, no anti-addiction profiles and no loading screen: the screens
		// go into the menu's array as Menu.CreateScreens puts them there on a platform that has them.
		Menu menu = TheMenu();
		MenuScreen[] screens = (MenuScreen[])typeof(Menu).GetField("screens", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(menu);
		MenuScreen home = screens[(int)MenuOption.Home];
		Assert.Null(screens[(int)MenuOption.UgcCity]);
		screens[(int)MenuOption.UgcCity] = new UgcCityScreen(menu);
		screens[(int)MenuOption.ResumeFromNetwork] = new ResumeScreen(menu);
		if (GameObject.Find("CADPA Age Icon") == null)
		{
			new GameObject("CADPA Age Icon").AddComponent<SpriteRenderer>();   // the age rating the profile platform's scene holds
		}
		MenuScreen profileSelect = new ProfileSelectScreen(menu);
		screens[(int)MenuOption.SelectProfile] = profileSelect;
		screens[(int)MenuOption.EditProfile] = new ProfileCreateEditScreen(menu, profileSelect.Position, profileSelect.Rotation, profileSelect.Scale);
		screens[(int)MenuOption.Intro] = new LoadingScreen(menu, profileSelect.Position, profileSelect.Scale, profileSelect.Rotation);

		var seen = new Dictionary<MenuOption, List<string>>();
		foreach (MenuOption option in new[] { MenuOption.UgcCity, MenuOption.ResumeFromNetwork, MenuOption.SelectProfile, MenuOption.Intro })
		{
			menu.SetOption(option);
			Assert.Same(screens[(int)option], menu.CurrentScreen);
			TestProgram.Run(200);
			seen[option] = TestProgram.Labels();
			if (option == MenuOption.ResumeFromNetwork)
			{
				// The delete button asks in its confirmation popup; the cross keeps the game.
				TestProgram.ClickAt(TestProgram.OnScreen(IconButton(UI.Icon.Type.DELETE_RUBBISH_BIN)), 60);
				Assert.Contains("Delete this saved game?", TestProgram.Labels());
				TestProgram.ClickAt(TestProgram.OnScreen(TestProgram.Child<UI.CrossButton>(Main.Instance.Scene.CityStage, button => button.isVisible)), 60);
				Assert.DoesNotContain("Delete this saved game?", TestProgram.Labels());
				Assert.Single(Profile.Instance.ForeignSavedGames);
			}
			if (option == MenuOption.SelectProfile)
			{
				// Create: the platform makes a profile, and its SDK's answer opens the editing screen.
				TestProgram.Press(KeyCode.Return, 30);
				Assert.NotNull(Profile.Instance.ActiveAaProfile);
				TheMenuController().HandleNewAaProfileCreate();   // as Main does on the platform's signal
				TestProgram.Run(200);
				Assert.Same(screens[(int)MenuOption.EditProfile], menu.CurrentScreen);
				seen[MenuOption.EditProfile] = TestProgram.Labels();
				Profile.Instance.LogoutAaProfile();
			}
			menu.SetOption(MenuOption.Home);
			TestProgram.Run(200);
		}
		Assert.Contains("Community", seen[MenuOption.UgcCity]);
		Assert.Equal(2, seen[MenuOption.ResumeFromNetwork].FindAll(label => label == "London").Count);   // this device's game and the other's
		Assert.Contains("New profile", seen[MenuOption.SelectProfile]);
		Assert.Contains("Account ID", seen[MenuOption.EditProfile]);
		Assert.Contains("Play", seen[MenuOption.Intro]);   // the loading screen moves on to Home by itself

		foreach (MenuOption option in new[] { MenuOption.UgcCity, MenuOption.ResumeFromNetwork, MenuOption.SelectProfile, MenuOption.EditProfile, MenuOption.Intro })
		{
			screens[(int)option].Release();
			screens[(int)option] = null;
		}
		Profile.Instance.ForeignSavedGames.Clear();
	}
}
