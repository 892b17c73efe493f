using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// The program from its start (src/Main.cs), as the player starts it: on an empty data folder the first run plays
// the tutorial (Main.Begin: the tutorial has not been played), whose scenario shows its first tip texts over the HUD.
public class StartTests
{
	[Fact]
	public void FirstRunOnAnEmptyDataFolderPlaysTheTutorialAndShowsItsFirstTips()
	{
		Host.PersistentDataPath = Path.Combine(Path.GetTempPath(), "start-tests-" + Path.GetRandomFileName());
		Directory.CreateDirectory(Host.PersistentDataPath);
		new GameObject("Main").AddComponent<Main>();

		List<string> texts = new List<string>();
		for (int frame = 0; frame < 1200 && !texts.Contains("Release on another\\nstation to build the\\nline."); frame++)
		{
			Host.Frame(1 / 60f);
			texts = Futile.DescribeLabels().ConvertAll(line => line.Split(' ', 3)[2]);
		}

		// The scenario's build tip (SET_BUILD_TIP_TIMER) shows both its texts; the HUD's clock shows the first day.
		Assert.Contains("Drag from a station to\\nstart a line.", texts);
		Assert.Contains("Release on another\\nstation to build the\\nline.", texts);
		Assert.Contains("Mon", texts);
		Assert.False(Host.QuitRequested);
	}
}
