using System;
using System.Collections.Generic;
using System.IO;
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
}
