/// <summary>
/// A scripted scenario being played (such as the tutorial): it runs its definition's events in order through
/// Game.RunEvent. An event that is not yet done (a WAIT whose condition is not met) holds back the ones after it; the
/// game time at which an event became current is what its relative times and weeks count from.
/// </summary>
public class Scenario
{
	private ScenarioDefinition definition;
	private int eventIndex;
	private float eventTime;

	public Scenario(ScenarioDefinition definition)
	{
		this.definition = definition;
		Restart();
	}

	public ScenarioDefinition Definition
	{
		get { return definition; }
	}

	public bool AnyEventsRemaining
	{
		get { return eventIndex < definition.Events.Count; }
	}

	public void Restart()
	{
		eventIndex = 0;
		eventTime = -1.0f;
	}

	public void Update(Game game)
	{
		while (AnyEventsRemaining)
		{
			if (eventTime < 0.0f)
			{
				eventTime = game.City.Clock.Time;
			}

			if (!game.RunEvent(definition.Events[eventIndex], eventTime))
			{
				return;
			}

			eventIndex++;
			eventTime = -1.0f;
		}
	}
}
