using System.Collections.Generic;

/// <summary>
/// The cities. The playable ones are indexed in their Order (the menu shows a button for each); "menu",
/// "tutorial" and "faq" are reached only by id. Built-in cities are the binary Resources "Cities/<id>"; each
/// UGC folder may hold a "city.json" (ids "<ugcId>-<id>").
/// </summary>
public class CityDatabase
{
    private static readonly string[] playableCityIds = { "london", "canberra" };
    private static readonly string[] specialCityIds = { "menu", "tutorial", "faq" };

    private List<CityDefinition> cities = new List<CityDefinition>();
    private List<CityDefinition> ugcCities = new List<CityDefinition>();
    private Dictionary<string, CityDefinition> citiesById = new Dictionary<string, CityDefinition>();
    private static CityDatabase instance;

    private CityDatabase()
    {
    }

    public static CityDatabase Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new CityDatabase();
            }
            return instance;
        }
    }

    public void Load()
    {
        foreach (string cityId in playableCityIds)
        {
            CityDefinition cityDefinition = Add(CityDefinition.Load(cityId));
            if (cityDefinition != null)
            {
                cities.Add(cityDefinition);
            }
        }
        cities.Sort((a, b) => a.Order.CompareTo(b.Order));

        foreach (string cityId in specialCityIds)
        {
            Add(CityDefinition.Load(cityId));
        }
    }

    public void LoadUgc(List<string> ugcPaths)
    {
        foreach (string ugcPath in ugcPaths)
        {
            if (!JSON.LoadUgcFile(ugcPath, "city.json", out object parsed))
            {
                continue;
            }
            string ugcId = System.IO.Path.GetFileName(ugcPath);
            JSON.Dictionary dictionary = parsed as JSON.Dictionary;
            CityDefinition cityDefinition = Add(CityDefinition.FromUGC(dictionary, ugcId, false, ugcPath));
            if (cityDefinition != null)
            {
                ugcCities.Add(cityDefinition);
            }
        }
    }

    private CityDefinition Add(CityDefinition cityDefinition)
    {
        if (cityDefinition == null || cityDefinition.Id == null || citiesById.ContainsKey(cityDefinition.Id))
        {
            Metro.Debug.LogWarning("CityDatabase: Skipping a city that failed to load or is a duplicate.");
            return null;
        }
        citiesById[cityDefinition.Id] = cityDefinition;
        return cityDefinition;
    }

    public int Count { get { return cities.Count; } }

    public CityDefinition this[int index] { get { return cities[index]; } }

    public CityDefinition this[string id]
    {
        get
        {
            CityDefinition cityDefinition;
            if (id != null && citiesById.TryGetValue(id, out cityDefinition))
            {
                return cityDefinition;
            }
            return null;
        }
    }

    public bool HasUgc()
    {
        return ugcCities.Count > 0;
    }

    public int UgcCount { get { return ugcCities.Count; } }

    public CityDefinition GetUgcCity(int index)
    {
        return ugcCities[index];
    }

    public CityDefinition GetUgcCity(string id)
    {
        for (int i = 0; i < ugcCities.Count; i++)
        {
            if (ugcCities[i].Id == id)
            {
                return ugcCities[i];
            }
        }
        return null;
    }
}
