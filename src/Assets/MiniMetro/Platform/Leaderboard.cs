using System.Collections.Generic;

/// <summary>
/// A leaderboard on the platform's service: a city's in a mode (one for CLASSIC and one for EXTREME, made by
/// CityDefinition), or a day's daily challenge. It keeps the entries the platform downloads into it and the
/// local player's score, and signals each change. Scores go up and come down through Platform.Instance.
/// </summary>
public class Leaderboard
{
	private const int SurroundingEntryCount = 5;

	private List<LeaderboardEntry> entries = new List<LeaderboardEntry>();

	public delegate void LeaderboardDelegate(Leaderboard leaderboard);

	public event LeaderboardDelegate SignalChange;

	public Leaderboard(CityDefinition city, GameMode mode)
	{
		Id = city.GetLeaderboardId(mode);
		Name = city.GetLeaderboardName(mode);
		CityId = city.Id;
		Mode = mode;
		Histogram = new LeaderboardHistogram();
	}

	/// A daily challenge's leaderboard; the id is the challenge's day, "yyyy_MM_dd".
	public Leaderboard(string dailyChallengeId, GameMode mode)
	{
		Id = "daily_" + dailyChallengeId;
		Name = dailyChallengeId;
		DailyChallengeId = dailyChallengeId;
		Mode = mode;
		Histogram = new LeaderboardHistogram();
	}

	/// The leaderboard's id on the service.
	public string Id { get; private set; }

	public string Name { get; private set; }

	/// The city's id, or null for a daily challenge.
	public string CityId { get; private set; }

	public GameMode Mode { get; private set; }

	/// The daily challenge's id, or null for a city.
	public string DailyChallengeId { get; private set; }

	public bool IsDailyChallenge
	{
		get { return DailyChallengeId != null; }
	}

	/// The daily challenge's day as a number, yyyyMMdd.
	public int DailyChallengeIntegerId
	{
		get { return IsDailyChallenge ? int.Parse(DailyChallengeId.Replace("_", "")) : 0; }
	}

	public LeaderboardState State { get; private set; }

	public LeaderboardHistogram Histogram { get; private set; }

	/// The number of players on the service's leaderboard, not only those downloaded.
	public int Count { get; set; }

	public string ServiceId
	{
		get { return Platform.Instance.GetLeaderboardServiceId(this); }
	}

	public bool IsDownloading
	{
		get { return State == LeaderboardState.Loading || Platform.Instance.IsLeaderboardDownloading(this); }
	}

	public bool NeedsPopulating
	{
		get { return State != LeaderboardState.Loading; }
	}

	/// The views this leaderboard has on this platform.
	public LeaderboardFilter SupportedFilters
	{
		get
		{
			Platform platform = Platform.Instance;
			LeaderboardFilter filters = LeaderboardFilter.Global;
			if (platform.HasHistogram)
			{
				filters |= LeaderboardFilter.Histogram;
			}
			if (!IsDailyChallenge && platform.ShowPersistentLeaderboardsNatively)
			{
				filters |= LeaderboardFilter.Native;
			}
			if (!IsDailyChallenge || platform.HasSurroundingDailyLeaderboard)
			{
				filters |= LeaderboardFilter.PlayerCentred;
			}
			if (platform.HasSocialLeaderboard)
			{
				filters |= LeaderboardFilter.Friends;
			}
			return filters;
		}
	}

	public int EntryCount
	{
		get { return entries.Count; }
	}

	public LeaderboardEntry GetEntry(int index)
	{
		return entries[index];
	}

	public bool DownloadScores(bool lowPriority = false)
	{
		if (Platform.Instance.DownloadScores(this, lowPriority))
		{
			return true;
		}

		OnLoad(false);
		return false;
	}

	/// Uploads the score the player made in dayCount days; the local entry keeps it until the next download.
	public bool UploadScore(int score, int dayCount, bool errorIfNotLoggedIn = true)
	{
		if (!Platform.Instance.UploadScore(this, score, dayCount))
		{
			if (errorIfNotLoggedIn)
			{
				Metro.Debug.LogWarning("Leaderboard: Couldn't upload {0} to {1}: the platform isn't logged in.", score, Id);
			}
			return false;
		}

		AddLocalScore(score);
		return true;
	}

	/// The platform begins a download: the entries go, and the leaderboard waits for new ones.
	public void Clear()
	{
		entries.Clear();
		SetState(LeaderboardState.Loading);
	}

	/// The platform has finished a download.
	public void OnLoad(bool success)
	{
		SetState(success ? LeaderboardState.Ready : LeaderboardState.Error);
	}

	/// Adds an entry that the platform downloaded, in place of an earlier one of the same player.
	public void AddEntry(LeaderboardEntry entry)
	{
		int index = entries.FindIndex(e => (entry.Id != null && e.Id == entry.Id) ||
			(entry.Type == LeaderboardEntryType.LOCAL && e.Type == LeaderboardEntryType.LOCAL));
		if (index >= 0)
		{
			entries[index] = entry;
		}
		else
		{
			entries.Add(entry);
		}
		entries.Sort(CompareByRank);
	}

	public bool HasScoreFromPlayerId(string playerId)
	{
		return playerId != null && entries.Exists(e => e.Id == playerId);
	}

	public LeaderboardEntry GetLocalEntry()
	{
		return entries.Find(e => e.Type == LeaderboardEntryType.LOCAL);
	}

	public bool HasLocalScore()
	{
		return GetLocalEntry() != null;
	}

	/// Keeps a score the player made that the service may not have yet: the local entry takes it if it is
	/// better, or an unranked local entry is made for it.
	public void AddLocalScore(int score)
	{
		LeaderboardEntry localEntry = GetLocalEntry();
		if (localEntry == null)
		{
			entries.Add(new LeaderboardEntry("", LeaderboardEntryType.LOCAL, score, -1));
		}
		else if (score > localEntry.Score)
		{
			localEntry.Score = score;
		}
		else
		{
			return;
		}
		OnChange();
	}

	public void ClearLocalScore()
	{
		entries.RemoveAll(e => e.Type == LeaderboardEntryType.LOCAL);
	}

	/// The entries of a view, by rank: the best players, the player's friends and the player, or the
	/// players ranked around the player.
	public List<LeaderboardEntry> GetFilteredEntries(LeaderboardFilter filter)
	{
		if (filter == LeaderboardFilter.Friends)
		{
			return entries.FindAll(e => e.Type != LeaderboardEntryType.GLOBAL);
		}

		if (filter == LeaderboardFilter.PlayerCentred)
		{
			int localIndex = entries.FindIndex(e => e.Type == LeaderboardEntryType.LOCAL && e.IsRanked);
			if (localIndex >= 0)
			{
				int first = System.Math.Max(0, localIndex - SurroundingEntryCount);
				int last = System.Math.Min(entries.Count - 1, localIndex + SurroundingEntryCount);
				return entries.GetRange(first, last - first + 1);
			}
		}

		return new List<LeaderboardEntry>(entries);
	}

	private void SetState(LeaderboardState state)
	{
		State = state;
		OnChange();
	}

	private void OnChange()
	{
		if (SignalChange != null)
		{
			SignalChange(this);
		}
	}

	// Ranked entries first, best rank first; unranked ones after them.
	private static int CompareByRank(LeaderboardEntry a, LeaderboardEntry b)
	{
		if (a.IsRanked != b.IsRanked)
		{
			return a.IsRanked ? -1 : 1;
		}
		return a.Rank.CompareTo(b.Rank);
	}
}
