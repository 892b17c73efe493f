using System.Collections.Generic;

/// <summary>
/// The scripted scenarios, by id, from Resources "Scenarios/<id>".
/// </summary>
public class ScenarioDatabase
{
    private static readonly string[] scenarioIds = { "tutorial" };

    private Dictionary<string, ScenarioDefinition> scenarios = new Dictionary<string, ScenarioDefinition>();
    private static ScenarioDatabase instance;

    private ScenarioDatabase()
    {
    }

    public static ScenarioDatabase Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new ScenarioDatabase();
            }
            return instance;
        }
    }

    public void Load()
    {
        foreach (string scenarioId in scenarioIds)
        {
            ScenarioDefinition scenarioDefinition = ScenarioDefinition.FromJSON(JSON.Load("Scenarios/" + scenarioId));
            if (scenarioDefinition == null)
            {
                Metro.Debug.LogWarning("ScenarioDatabase: Failed to load scenario {0}.", scenarioId);
                continue;
            }
            scenarios[scenarioDefinition.Id] = scenarioDefinition;
        }
    }

    public ScenarioDefinition this[string id]
    {
        get
        {
            ScenarioDefinition scenarioDefinition;
            if (id != null && scenarios.TryGetValue(id, out scenarioDefinition))
            {
                return scenarioDefinition;
            }
            return null;
        }
    }
}
