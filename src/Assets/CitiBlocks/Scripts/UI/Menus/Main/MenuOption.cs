/// <summary>
/// The menu's screens, each an index into Menu's screen table. Going to a later screen turns the menu
/// city clockwise; the lower-case names of two screens name the transition between them ("home-city").
/// </summary>
public enum MenuOption
{
	None = -1,
	Home,
	Options,
	City,
	Modes,
	Leaderboard,
	DailyChallengeScreen,
	DailyChallengeLeaderboard,
	Credits,
	ResumeFromAFriend,
	Studio,
	Faq,
	Achievements,
	UgcCity,
	ResumeFromNetwork,
	SelectProfile,
	EditProfile,
	Intro
}
