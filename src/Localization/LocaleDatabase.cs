using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The locales the game ships (Resources/Strings/locales names them, one id a line, each read from
/// Resources/Strings/&lt;id&gt;), the current one, and the objects to tell when it changes.
/// </summary>
public class LocaleDatabase
{
	public const string LocaleListPath = "Strings/locales";
	public const string LocalePathFormat = "Strings/{0}";

	static LocaleDatabase instance;

	public static LocaleDatabase Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new LocaleDatabase();
			}
			return instance;
		}
	}

	#region Properties
	public string DefaultLocaleId
	{
		get { return "en_US"; }
	}

	/// <summary>
	/// The locale whose strings stand in for those another locale lacks.
	/// </summary>
	public Locale FallbackLocale
	{
		get { return GetLocale(DefaultLocaleId); }
	}

	public Locale CurrentLocale
	{
		get { return currentLocale ?? FallbackLocale; }
	}

	/// <summary>
	/// The current locale's id; setting it to another known locale tells every localized object.
	/// </summary>
	public string CurrentLocaleId
	{
		get { return CurrentLocale != null ? CurrentLocale.Id : DefaultLocaleId; }
		set
		{
			Locale locale = GetLocale(value);
			if (locale == null || locale == currentLocale)
			{
				return;
			}
			currentLocale = locale;
			List<ILocalized> objects = new List<ILocalized>(localizedObjects);
			for (int i = 0; i < objects.Count; i++)
			{
				objects[i].HandleLocaleChanged(locale);
			}
		}
	}

	public int LocaleCount
	{
		get { return locales.Count; }
	}
	#endregion

	#region Public methods
	public void Load()
	{
		locales.Clear();
		TextAsset list = Resources.Load<TextAsset>(LocaleListPath);
		if (list == null)
		{
			Metro.Debug.LogError("LocaleDatabase: no locale list at {0}.", LocaleListPath);
			return;
		}
		foreach (string line in list.text.Split('\n'))
		{
			string id = line.Trim();
			if (id.Length == 0 || id[0] == '#')
			{
				continue;
			}
			TextAsset table = Resources.Load<TextAsset>(string.Format(LocalePathFormat, id));
			if (table == null)
			{
				Metro.Debug.LogError("LocaleDatabase: no strings for locale {0}.", id);
				continue;
			}
			locales.Add(new Locale(id, table.text));
		}
		Metro.Debug.Log("LocaleDatabase: loaded {0} locales.", locales.Count);
	}

	public Locale GetLocale(int index)
	{
		return locales[index];
	}

	public Locale GetLocale(string id)
	{
		for (int i = 0; i < locales.Count; i++)
		{
			if (locales[i].Id == id)
			{
				return locales[i];
			}
		}
		return null;
	}

	public bool IsLocaleSelectable(string id)
	{
		Locale locale = GetLocale(id);
		return locale != null && locale.IsSelectable;
	}

	/// <summary>
	/// The first selectable locale that a list of language tags names ("fr-CA,fr,en"), by its whole id
	/// or else by its language.
	/// </summary>
	public Locale MatchLocale(string languages)
	{
		if (string.IsNullOrEmpty(languages))
		{
			return null;
		}
		foreach (string tag in languages.Split(',', ';', ' '))
		{
			string id = tag.Trim().Replace('-', '_');
			if (id.Length == 0)
			{
				continue;
			}
			if (IsLocaleSelectable(id))
			{
				return GetLocale(id);
			}
			string language = id.Split('_')[0];
			for (int i = 0; i < locales.Count; i++)
			{
				if (locales[i].IsSelectable && locales[i].Id.Split('_')[0] == language)
				{
					return locales[i];
				}
			}
		}
		return null;
	}

	public void AddLocalizedObject(ILocalized localizedObject)
	{
		if (!localizedObjects.Contains(localizedObject))
		{
			localizedObjects.Add(localizedObject);
		}
	}

	public void RemoveLocalizedObject(ILocalized localizedObject)
	{
		localizedObjects.Remove(localizedObject);
	}
	#endregion

	#region Private data
	List<Locale> locales = new List<Locale>();
	List<ILocalized> localizedObjects = new List<ILocalized>();
	Locale currentLocale;
	#endregion
}
