/// <summary>
/// The subscription platform of this version. No subscription can be had here, so it holds none: every city
/// and the daily challenge answer locked, and the roadblock, a notification, goes no further. Only
/// AddSubscription makes a subscriber, and nothing in the game calls it (no start, option or setting); a
/// test may, to see the gate let a subscriber through.
/// </summary>
public class DefaultSubscriptionPlatform : SubscriptionPlatform
{
	private bool hasSubscription;

	public override void Start()
	{
		Metro.Debug.Log("SubscriptionPlatform: Started, subscribed: {0}.", hasSubscription);
	}

	public override void Update()
	{
	}

	public override bool IsCityLocked(CityDefinition city, GameMode mode)
	{
		return true;
	}

	public override bool IsDailyChallengeLocked()
	{
		return true;
	}

	public override void ShowRoadblock(System.Action onSubscribed)
	{
		Metro.Debug.Log("SubscriptionPlatform: Showing the roadblock, subscribed: {0}.", hasSubscription);
		NotificationSystem.Instance.AddNotification(
			new LocalizedString(LocaleDatabase.Instance.FallbackLocale, RoadblockText),
			NotificationSystem.Position.TOP_CENTRE);

		if (hasSubscription && onSubscribed != null)
		{
			onSubscribed();
		}
	}

	public override UI.Panel BuildHomeScreenPanel(MenuScreen homeScreen)
	{
		return null;
	}

	/// Makes the player a subscriber. Only tests call this.
	public void AddSubscription()
	{
		hasSubscription = true;
	}

	private const string RoadblockText = "A subscription is needed to play this.";
}
