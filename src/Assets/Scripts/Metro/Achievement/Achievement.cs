using System.Collections.Generic;

/// <summary>
/// A player's progress on one achievement, as kept in the profile: whether it is complete (a hidden completion
/// is one the player has not been shown yet) and whether the platform has awarded it too.
/// </summary>
public class Achievement
{
	private bool isComplete;
	private bool isHidden;

	public Achievement(string id)
	{
		Id = id;
	}

	public string Id { get; private set; }

	public bool IsAwardedOnPlatform { get; set; }

	public AchievementDefinition Definition
	{
		get { return AchievementDatabase.Instance[Id]; }
	}

	public bool IsComplete(bool ignoreHidden)
	{
		return isComplete && (ignoreHidden || !isHidden);
	}

	public void SetComplete(bool complete, bool hidden)
	{
		isComplete = complete;
		isHidden = complete && hidden;
	}

	public MergeResult Merge(Achievement other)
	{
		MergeResult result = MergeResult.NoChanges;
		if (other.IsComplete(true) && !IsComplete(false))
		{
			bool hidden = other.isHidden && (isHidden || !isComplete);
			if (!isComplete || hidden != isHidden)
			{
				SetComplete(true, hidden);
				result = MergeResult.Changes;
			}
		}
		if (other.IsAwardedOnPlatform && !IsAwardedOnPlatform)
		{
			IsAwardedOnPlatform = true;
			result = MergeResult.Changes;
		}
		return result;
	}

	public object ToJSON()
	{
		return new Dictionary<string, object>()
		{
			{ "id", Id },
			{ "complete", isComplete },
			{ "hidden", isHidden },
			{ "awarded", IsAwardedOnPlatform }
		};
	}

	public static Achievement FromJSON(JSON.Dictionary jsonData)
	{
		if (jsonData == null || jsonData.GetString("id") == null)
		{
			return null;
		}
		Achievement achievement = new Achievement(jsonData.GetString("id"));
		achievement.SetComplete(jsonData.GetBool("complete"), jsonData.GetBool("hidden"));
		achievement.IsAwardedOnPlatform = jsonData.GetBool("awarded");
		return achievement;
	}
}
