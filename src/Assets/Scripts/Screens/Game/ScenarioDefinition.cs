using System.Collections.Generic;

/// <summary>
/// A scripted scenario (such as the tutorial): its id and the events it plays in order.
/// </summary>
public class ScenarioDefinition
{
    private List<ScenarioEvent> events = new List<ScenarioEvent>();

    public string Id { get; private set; }

    public List<ScenarioEvent> Events { get { return events; } }

    public static ScenarioDefinition FromJSON(object jsonDictionary)
    {
        JSON.Dictionary dictionary = jsonDictionary as JSON.Dictionary;
        if (dictionary == null)
        {
            return null;
        }

        ScenarioDefinition scenarioDefinition = new ScenarioDefinition();
        scenarioDefinition.Id = dictionary.GetString("id");

        JSON.Array eventsArray = dictionary.GetArray("events");
        if (eventsArray != null)
        {
            for (int i = 0; i < eventsArray.Count; i++)
            {
                ScenarioEvent scenarioEvent = ScenarioEvent.FromJSON(eventsArray.GetDictionary(i));
                if (scenarioEvent == null)
                {
                    Metro.Debug.LogWarning("ScenarioDefinition: Skipping invalid event {0} in {1}.", i, scenarioDefinition.Id);
                    continue;
                }
                scenarioDefinition.events.Add(scenarioEvent);
            }
        }

        return scenarioDefinition;
    }
}
