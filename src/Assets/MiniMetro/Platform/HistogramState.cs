/// <summary>
/// Where a leaderboard's histogram of scores stands.
/// </summary>
public enum HistogramState
{
	NotReady,
	Loading,
	Ready,
	Error
}
