using System;
using System.Collections.Generic;

/// <summary>
/// The day's challenge: one city, mode and seed for every player that day, with a leaderboard for each day
/// of the week. The studio's server that handed out the challenges isn't here, so each day's challenge is
/// drawn from its date (UTC): the seed from the day's number, the city from the playable cities and the mode,
/// CLASSIC or EXTREME, from the seed. The day ends at midnight UTC (Expiry, in Unix seconds). The first
/// attempt's score goes to the day's leaderboard through the platform and into the profile; replays don't count.
/// </summary>
public class DailyChallenge
{
	private const int DaysInWeek = 7;

	private static DailyChallenge instance;

	private Leaderboard[] leaderboards = new Leaderboard[DaysInWeek];

	public delegate void DailyChallengeDelegate(DailyChallenge challenge);

	public event DailyChallengeDelegate SignalChange;

	private DailyChallenge()
	{
		State = DailyChallengeState.Unavailable;
		Expiry = -1;
	}

	public static DailyChallenge Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new DailyChallenge();
			}
			return instance;
		}
	}

	public DailyChallengeState State { get; private set; }

	public bool IsChallengeLoaded
	{
		get { return State != DailyChallengeState.Unavailable && State != DailyChallengeState.QueryingChallenge; }
	}

	public GameMode Mode { get; private set; }

	public string CityId { get; private set; }

	/// The city's name as the challenge gives it, for a city this version doesn't have.
	public string CityName { get; private set; }

	public CityDefinition City
	{
		get { return CityDatabase.Instance[CityId]; }
	}

	public int Seed { get; private set; }

	/// The day of the week, from 0 (Monday, as the day buttons are labelled: Locale.GetDayLabel).
	public int DayIndex { get; private set; }

	/// When the day's challenge ends, in seconds since 1970 (UTC); -1 before one is loaded.
	public int Expiry { get; private set; }

	public int SecondsLeft
	{
		get
		{
			if (!IsChallengeLoaded)
			{
				return -1;
			}
			return Math.Max(0, Expiry - (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds());
		}
	}

	public Leaderboard CurrentLeaderboard
	{
		get { return GetLeaderboard(DayIndex); }
	}

	public bool CanPlay
	{
		get { return IsChallengeLoaded && City != null; }
	}

	public bool HasBeenPlayedLocally
	{
		get { return IsChallengeLoaded && Profile.Instance.GetDailyChallengeResult(CurrentLeaderboard.DailyChallengeId) != null; }
	}

	/// The leaderboard of a day of this week.
	public Leaderboard GetLeaderboard(int dayIndex)
	{
		return leaderboards[dayIndex];
	}

	public void LoadChallenge()
	{
		SetState(DailyChallengeState.QueryingChallenge);

		DateTime today = DateTime.UtcNow.Date;
		DayIndex = ((int)today.DayOfWeek - (int)DayOfWeek.Monday + DaysInWeek) % DaysInWeek;
		DateTime weekStart = today.AddDays(-DayIndex);
		for (int i = 0; i < DaysInWeek; i++)
		{
			DateTime day = weekStart.AddDays(i);
			leaderboards[i] = new Leaderboard(day.ToString("yyyy_MM_dd"), GetMode(GetSeed(day)));
		}

		Seed = GetSeed(today);
		Mode = GetMode(Seed);
		Expiry = (int)new DateTimeOffset(today.AddDays(1), TimeSpan.Zero).ToUnixTimeSeconds();

		int cityCount = CityDatabase.Instance.Count;
		if (cityCount == 0)
		{
			Metro.Debug.Log("DailyChallenge: No playable city, no challenge.");
			SetState(DailyChallengeState.Unavailable);
			return;
		}
		CityDefinition city = CityDatabase.Instance[(int)((uint)Seed % (uint)cityCount)];
		CityId = city.Id;
		CityName = city.LocalizedName.localString;

		Metro.Debug.Log("DailyChallenge: Loaded {0}: {1} in {2}, seed {3}, expiring at {4}.",
			CurrentLeaderboard.DailyChallengeId, CityId, Mode, Seed, Expiry);
		UpdateState();
	}

	public void Update(float deltaTime)
	{
		if (IsChallengeLoaded && SecondsLeft <= 0)
		{
			Metro.Debug.Log("DailyChallenge: The day's challenge has expired.");
			LoadChallenge();
			return;
		}

		if (State == DailyChallengeState.WaitingOnPlatform ||
			(State == DailyChallengeState.PollingLeaderboard && !CurrentLeaderboard.IsDownloading))
		{
			UpdateState();
		}
	}

	/// The score of a daily challenge game that ended; only a first attempt counts.
	public void SubmitScore(int score, int dayCount, Leaderboard leaderboard, bool isFirstAttempt)
	{
		if (!isFirstAttempt)
		{
			Metro.Debug.Log("DailyChallenge: Not submitting {0} to {1}: not the first attempt.", score, leaderboard.DailyChallengeId);
			return;
		}

		Metro.Debug.Log("DailyChallenge: Submitting {0} in {1} days to {2}.", score, dayCount, leaderboard.DailyChallengeId);
		Profile.Instance.AddDailyChallengeResult(leaderboard.DailyChallengeId, score, dayCount);
		if (leaderboard.UploadScore(score, dayCount, false) && leaderboard.DownloadScores())
		{
			SetState(DailyChallengeState.PollingLeaderboard);
		}
		else
		{
			UpdateState();
		}
	}

	private void OnChange()
	{
		if (SignalChange != null)
		{
			SignalChange(this);
		}
	}

	private void UpdateState()
	{
		if (Platform.Instance.LeaderboardState == PlatformLeaderboardState.WaitingOnInitialization)
		{
			SetState(DailyChallengeState.WaitingOnPlatform);
		}
		else if (City == null)
		{
			SetState(DailyChallengeState.UnknownCity);
		}
		else
		{
			SetState(HasBeenPlayedLocally ? DailyChallengeState.AlreadyPlayed : DailyChallengeState.NotYetPlayed);
		}
	}

	private void SetState(DailyChallengeState state)
	{
		if (State == state)
		{
			return;
		}
		State = state;
		OnChange();
	}

	// A day's seed: its number of days since 2000-01-01, mixed so that neighbouring days differ.
	private static int GetSeed(DateTime day)
	{
		uint x = (uint)(day - new DateTime(2000, 1, 1)).Days;
		x = (x ^ 61) ^ (x >> 16);
		x *= 9;
		x ^= x >> 4;
		x *= 0x27d4eb2d;
		x ^= x >> 15;
		return (int)(x & 0x7fffffff);
	}

	private static GameMode GetMode(int seed)
	{
		return (seed & 0x100) == 0 ? GameMode.CLASSIC : GameMode.EXTREME;
	}
}
