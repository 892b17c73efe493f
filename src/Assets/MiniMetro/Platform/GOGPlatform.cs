using System.Collections.Generic;
using GogGalaxy;

/// <summary>
/// The platform of this version: GOG Galaxy signs the player in, keeps the achievements and holds the
/// leaderboards. Downloads are queued and answered in Update, one leaderboard at a time; uploads go straight
/// to the service. GOG has no histogram service and the player's friends aren't asked for.
/// </summary>
public class GOGPlatform : Platform
{
	private const string PlatformId = "gog";

	private bool isSignedIn;
	private bool hasSynced;

	private List<Leaderboard> downloads = new List<Leaderboard>();

	public override bool Start()
	{
		Id = PlatformId;
		HistogramPlatformId = PlatformId;

		isSignedIn = Galaxy.Init() && Galaxy.IsSignedIn;
		Metro.Debug.Log("GOGPlatform: Started, signed in: {0}.", isSignedIn);

		LeaderboardState = isSignedIn ? PlatformLeaderboardState.Available : PlatformLeaderboardState.NotLoggedIn;
		return isSignedIn;
	}

	public override void Update()
	{
		base.Update();

		if (!isSignedIn)
		{
			return;
		}

		if (!hasSynced)
		{
			hasSynced = true;
			SyncAchievements();
			SyncHighScores();
		}

		while (downloads.Count > 0)
		{
			Leaderboard leaderboard = downloads[0];
			downloads.RemoveAt(0);
			FinishDownload(leaderboard);
		}
	}

	public override bool HasSocialLeaderboard
	{
		get { return false; }
	}

	public override bool HasHistogram
	{
		get { return false; }
	}

	public override bool UploadScore(Leaderboard leaderboard, int score, int dayCount, bool force = false)
	{
		if (!isSignedIn)
		{
			return false;
		}

		Metro.Debug.Log("GOGPlatform: Uploading {0} in {1} days to {2}.", score, dayCount, leaderboard.Id);
		Galaxy.UploadScore(leaderboard.Id, score, dayCount, force);
		return true;
	}

	public override bool DownloadScores(Leaderboard leaderboard, bool lowPriority = false)
	{
		if (!isSignedIn)
		{
			return false;
		}

		if (!downloads.Contains(leaderboard))
		{
			if (lowPriority)
			{
				downloads.Add(leaderboard);
			}
			else
			{
				downloads.Insert(0, leaderboard);
			}
			leaderboard.Clear();
		}
		return true;
	}

	public override bool IsLeaderboardDownloading(Leaderboard leaderboard)
	{
		return downloads.Contains(leaderboard);
	}

	public override bool CompleteAchievement(Achievement achievement, bool showNotification)
	{
		if (!isSignedIn)
		{
			return false;
		}

		Metro.Debug.Log("GOGPlatform: Completing achievement '{0}'.", achievement.Id);
		Galaxy.SetAchievement(GetAchievementId(achievement.Definition, achievement.Id));
		return true;
	}

	public override bool IsAchievementCompleted(AchievementDefinition achievement)
	{
		return isSignedIn && Galaxy.IsAchievementUnlocked(GetAchievementId(achievement, achievement.Id));
	}

	private void FinishDownload(Leaderboard leaderboard)
	{
		List<GalaxyScore> scores = Galaxy.DownloadScores(leaderboard.Id);
		foreach (GalaxyScore score in scores)
		{
			bool isLocal = score.PlayerId == Galaxy.PlayerId;
			LeaderboardEntry entry = new LeaderboardEntry(score.PlayerName,
				isLocal ? LeaderboardEntryType.LOCAL : LeaderboardEntryType.GLOBAL, score.Score, score.Rank);
			entry.Id = score.PlayerId;
			if (leaderboard.IsDailyChallenge)
			{
				entry.DailyChallengeId = leaderboard.DailyChallengeId;
			}
			leaderboard.AddEntry(entry);
		}
		leaderboard.Count = scores.Count;

		Metro.Debug.Log("GOGPlatform: Downloaded {0} scores of {1}.", scores.Count, leaderboard.Id);
		leaderboard.OnLoad(true);
		SyncPlayerScore(leaderboard);
	}

	// The achievement's GOG id where the achievement data names one, else its own id.
	private static string GetAchievementId(AchievementDefinition definition, string id)
	{
		string platformAchievementId = definition != null ? definition.GetIdForPlatform(PlatformId) : "";
		return string.IsNullOrEmpty(platformAchievementId) ? id : platformAchievementId;
	}
}
