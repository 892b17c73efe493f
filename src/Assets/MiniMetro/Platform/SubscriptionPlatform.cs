/// <summary>
/// The purchase check in front of the game: a city in a mode, or the daily challenge, may be locked behind a
/// subscription. A locked feature's callers show the roadblock, which goes on to what the player asked for
/// only if the player holds a subscription. Main keeps one (DefaultSubscriptionPlatform when no other is set)
/// and updates it every frame.
/// </summary>
public abstract class SubscriptionPlatform
{
	public abstract void Start();

	public abstract void Update();

	public abstract bool IsCityLocked(CityDefinition city, GameMode mode);

	public abstract bool IsDailyChallengeLocked();

	/// Shows the roadblock; onSubscribed runs only for a subscriber.
	public abstract void ShowRoadblock(System.Action onSubscribed);

	/// A panel for the home screen about the subscription, or null for none.
	public abstract UI.Panel BuildHomeScreenPanel(MenuScreen homeScreen);
}
