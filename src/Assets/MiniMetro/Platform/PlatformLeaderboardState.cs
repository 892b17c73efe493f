/// <summary>
/// Where the platform's leaderboard service stands: the leaderboard screens and the connection widget
/// choose what to show from it (Platform.LeaderboardState).
/// </summary>
public enum PlatformLeaderboardState
{
	WaitingOnInitialization,
	NotSupported,
	CannotLogIn,
	NotLoggedIn,
	NotAvailable,
	Available
}
