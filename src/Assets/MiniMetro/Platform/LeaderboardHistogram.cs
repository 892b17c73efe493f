using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The spread of all players' scores on a leaderboard, in buckets of BucketSize, as the histogram service
/// of the platform (Platform.HistogramPlatformId) counts them. That service was the studio's server, which
/// isn't here: on a platform with a histogram a request ends in a connection error; on one without
/// (Platform.HasHistogram false) nothing is asked. Data and errors expire, so that a later request asks again.
/// </summary>
public class LeaderboardHistogram
{
	private const float ExpiryTime = 300.0f;

	private float stateTime;

	public LeaderboardHistogram()
	{
		Buckets = new List<int>();
		State = HistogramState.NotReady;
	}

	public event System.Action StateChanged;

	public HistogramState State { get; private set; }

	public HistogramError Error { get; private set; }

	/// The number of players in each bucket, from a score of 0 upwards.
	public List<int> Buckets { get; private set; }

	public int BucketSize { get; private set; }

	/// The number of players the histogram counts.
	public int LeaderboardEntryCount { get; private set; }

	public string ServiceId
	{
		get { return Platform.Instance.HistogramPlatformId; }
	}

	public void RequestData()
	{
		if (State != HistogramState.NotReady || !Platform.Instance.HasHistogram)
		{
			return;
		}

		Error = HistogramError.ConnectionError;
		SetState(HistogramState.Error);
	}

	public void CheckDataExpiry()
	{
		if ((State == HistogramState.Ready || State == HistogramState.Error) &&
			Time.realtimeSinceStartup - stateTime > ExpiryTime)
		{
			SetState(HistogramState.NotReady);
		}
	}

	private void SetState(HistogramState state)
	{
		State = state;
		stateTime = Time.realtimeSinceStartup;
		if (StateChanged != null)
		{
			StateChanged();
		}
	}
}
