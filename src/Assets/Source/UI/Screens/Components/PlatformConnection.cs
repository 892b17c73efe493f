using System;

namespace UI
{
	/// <summary>
	/// Where a platform connection widget stands, which sets its look: an option row, the attract
	/// panel of the options screen, a leaderboard or the daily challenge.
	/// </summary>
	public enum PlatformConnectionStyle
	{
		OPTION,
		OPTIONS_ATTRACT_MODE,
		LEADERBOARD,
		DAILYCHALLENGE
	}

	/// <summary>
	/// What a platform connection widget offers the player: to connect, to disconnect, or both.
	/// </summary>
	[Flags]
	public enum PlatformConnectionCapabilities
	{
		NONE = 0,
		CONNECT = 1 << 0,
		DISCONNECT = 1 << 1
	}
}
