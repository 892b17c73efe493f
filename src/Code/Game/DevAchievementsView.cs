using System.Collections.Generic;
using System.Text;

// Developer overlay: the achievements of the city being played and the game's asset restrictions per day.
public class DevAchievementsView : DevView
{
	public static readonly DevAchievementsView Instance = new DevAchievementsView();

	private Game game;
	private int[][] restrictedAssetMinimum;
	private int[][] restrictedAssetMaximum;
	private List<AchievementDefinition> achievements = new List<AchievementDefinition>();

	public void Initialise(Game game, int[][] restrictedAssetMinimum, int[][] restrictedAssetMaximum)
	{
		this.game = game;
		this.restrictedAssetMinimum = restrictedAssetMinimum;
		this.restrictedAssetMaximum = restrictedAssetMaximum;
		achievements.Clear();
	}

	public void AddAchievement(AchievementDefinition achievement)
	{
		achievements.Add(achievement);
	}

	protected override void Describe(StringBuilder text)
	{
		text.AppendLine("ACHIEVEMENTS");
		if (game == null)
		{
			return;
		}

		for (int i = 0; i < achievements.Count; i++)
		{
			text.AppendLine(achievements[i].Id);
		}

		for (int day = 0; day < restrictedAssetMinimum.Length; day++)
		{
			if (restrictedAssetMinimum[day] == null)
			{
				continue;
			}

			text.Append("Day " + day + ":");
			for (int asset = 0; asset < restrictedAssetMinimum[day].Length; asset++)
			{
				text.Append(" " + restrictedAssetMinimum[day][asset] + "-" + restrictedAssetMaximum[day][asset]);
			}
			text.AppendLine();
		}
	}
}
