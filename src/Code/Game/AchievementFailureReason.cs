// Why an achievement check failed (Game.CheckAchievementsAndGetFailureReason).
public enum AchievementFailureReason
{
	Unknown,
	Restriction,
	Mode,
	Score,
	Day
}
