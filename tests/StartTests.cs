using Xunit;

// The program from its start (src/Main.cs), as the player starts it: on an empty data folder the first run plays
// the tutorial (Main.Begin: the tutorial has not been played), whose scenario shows its first tip texts over the HUD.
public class StartTests
{
	[Fact]
	public void FirstRunOnAnEmptyDataFolderPlaysTheTutorialAndShowsItsFirstTips()
	{
		TestProgram.AtHome();

		// The scenario's build tip (SET_BUILD_TIP_TIMER) shows both its texts; the HUD's clock shows the first day.
		Assert.Contains("GameController: Starting CLASSIC game on tutorial.", TestProgram.FirstLog);
		Assert.Contains("Drag from a station to\\nstart a line.", TestProgram.FirstScreen);
		Assert.Contains("Release on another\\nstation to build the\\nline.", TestProgram.FirstScreen);
		Assert.Contains("Mon", TestProgram.FirstScreen);
		// Every geometry made on the way (the cities' water, the icons) had its scaffold to build on.
		Assert.DoesNotContain("Assertion failed.", TestProgram.FirstLog);
	}
}
