// The groups of a city's unlockable upgrades (CityDefinition.GetUnlockableUpgrade(groupIndex, ...)).
public enum UpgradeCategory
{
	AWARD_PRIMARY,
	NEW_LOCOMOTIVES
}
