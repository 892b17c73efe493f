using System.Collections.Generic;

/// <summary>
/// The achievements, in order: the game's own from Resources "Achievements/achievements" (an array), then each
/// UGC folder's "achievements.json" (an array, ids "<ugcId>-<id>").
/// </summary>
public class AchievementDatabase
{
	private List<AchievementDefinition> achievements = new List<AchievementDefinition>();
	private static AchievementDatabase instance;

	private AchievementDatabase()
	{
	}

	public static AchievementDatabase Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new AchievementDatabase();
			}
			return instance;
		}
	}

	public void Load()
	{
		JSON.Array achievementsArray = JSON.Load("Achievements/achievements") as JSON.Array;
		if (achievementsArray == null)
		{
			Metro.Debug.LogWarning("AchievementDatabase: Failed to load the achievements.");
			return;
		}
		for (int i = 0; i < achievementsArray.Count; i++)
		{
			Add(AchievementDefinition.FromJSON(achievementsArray.GetDictionary(i)));
		}
	}

	public void LoadUgc(List<string> ugcPaths)
	{
		foreach (string ugcPath in ugcPaths)
		{
			if (!JSON.LoadUgcFile(ugcPath, "achievements.json", out object parsed))
			{
				continue;
			}
			string ugcId = System.IO.Path.GetFileName(ugcPath);
			JSON.Array achievementsArray = parsed as JSON.Array;
			if (achievementsArray == null)
			{
				Metro.Debug.Log("AchievementDatabase: Failed to parse UGC achievements in {0}.", ugcId);
				continue;
			}
			for (int i = 0; i < achievementsArray.Count; i++)
			{
				Add(AchievementDefinition.FromUGC(achievementsArray.GetDictionary(i), ugcId, i));
			}
		}
	}

	private void Add(AchievementDefinition achievement)
	{
		if (achievement == null || achievement.Id == null || ContainsAchievement(achievement.Id))
		{
			Metro.Debug.LogWarning("AchievementDatabase: Skipping an invalid or duplicate achievement.");
			return;
		}
		achievements.Add(achievement);
	}

	public int Count { get { return achievements.Count; } }

	public AchievementDefinition this[int index] { get { return achievements[index]; } }

	public AchievementDefinition this[string id]
	{
		get
		{
			for (int i = 0; i < achievements.Count; i++)
			{
				if (achievements[i].Id == id)
				{
					return achievements[i];
				}
			}
			return null;
		}
	}

	public bool ContainsAchievement(string id)
	{
		return this[id] != null;
	}

	/// <summary>
	/// Warns about the game's achievements that have no id on the given platform, so can't be awarded there.
	/// </summary>
	public void CheckPlatformIsSupported(string platformId)
	{
		for (int i = 0; i < achievements.Count; i++)
		{
			if (!achievements[i].IsUgc && achievements[i].GetIdForPlatform(platformId) == "")
			{
				Metro.Debug.LogWarning("AchievementDatabase: Achievement {0} has no id on platform {1}.", achievements[i].Id, platformId);
			}
		}
	}
}
