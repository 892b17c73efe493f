/// <summary>
/// The condition an achievement asks for: a score, or a day reached. Custom ones are not open to UGC.
/// </summary>
public enum AchievementType
{
	Score,
	Day,
	Custom,
}
