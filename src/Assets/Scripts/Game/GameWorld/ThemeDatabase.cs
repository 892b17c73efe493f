using System.Collections.Generic;

/// <summary>
/// The colour themes, by name: the game's own from Resources "Themes/<name>", and each UGC folder's
/// "themes.json" (an array of themes, named "<ugcId>-<name>").
/// </summary>
public class ThemeDatabase
{
	private const string MenuThemeName = "Menu";
	private const string ColorblindThemeName = "Colorblind";

	private static readonly string[] themeNames = { MenuThemeName, ColorblindThemeName, "London", "Canberra" };

	private Dictionary<string, Theme> themes = new Dictionary<string, Theme>();
	private static ThemeDatabase instance;

	private ThemeDatabase()
	{
	}

	public static ThemeDatabase Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new ThemeDatabase();
			}
			return instance;
		}
	}

	public void Load()
	{
		foreach (string themeName in themeNames)
		{
			Theme theme = Theme.FromJSON(JSON.Load("Themes/" + themeName));
			if (theme == null)
			{
				Metro.Debug.LogWarning("ThemeDatabase: Failed to load theme {0}.", themeName);
				continue;
			}
			themes[theme.Name] = theme;
		}
	}

	public void LoadUgc(List<string> ugcPaths)
	{
		foreach (string ugcPath in ugcPaths)
		{
			if (!JSON.LoadUgcFile(ugcPath, "themes.json", out object parsed))
			{
				continue;
			}
			string ugcId = System.IO.Path.GetFileName(ugcPath);
			JSON.Array themesArray = parsed as JSON.Array;
			if (themesArray == null)
			{
				Metro.Debug.Log("ThemeDatabase: Failed to parse UGC themes in {0}.", ugcId);
				continue;
			}
			for (int i = 0; i < themesArray.Count; i++)
			{
				Theme theme = Theme.FromUGC(themesArray.GetDictionary(i), ugcId);
				if (theme != null)
				{
					themes[theme.Name] = theme;
				}
			}
		}
	}

	public Theme this[string name]
	{
		get
		{
			Theme theme;
			if (name != null && themes.TryGetValue(name, out theme))
			{
				return theme;
			}
			return null;
		}
	}

	public Theme MenuTheme { get { return this[MenuThemeName]; } }

	public Theme ColorblindTheme { get { return this[ColorblindThemeName]; } }
}
