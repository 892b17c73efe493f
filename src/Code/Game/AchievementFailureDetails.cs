// Why an achievement check failed, and the restriction that failed it (Game.CheckAchievementsAndGetFailureReason).
public class AchievementFailureDetails
{
	public AchievementFailureReason failureReason;
	public AchievementRestrictionDefinition specificRestriction;
}
