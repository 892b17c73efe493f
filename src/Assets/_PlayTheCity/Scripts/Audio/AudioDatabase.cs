using System.Collections.Generic;

/// <summary>
/// The audio loadouts the cities play with (AudioSystem.Database), by id. A built-in loadout is the Resources text
/// "Audio/Loadouts/<id>", read when first asked for; each UGC folder may hold an "audio.json", an object of loadouts
/// by name, whose ids are "<ugcId>-<name>". A loadout already known keeps its place: the cities hold on to theirs.
/// </summary>
public partial class AudioDatabase
{
	private const string LoadoutPathFormat = "Audio/Loadouts/{0}";

	private Dictionary<string, AudioLoadout> loadouts = new Dictionary<string, AudioLoadout>();

	/// <summary>
	/// Gets a loadout by id, or null if there is none.
	/// </summary>
	public AudioLoadout GetLoadout(string id)
	{
		if (id == null)
		{
			return null;
		}

		AudioLoadout loadout;
		if (!loadouts.TryGetValue(id, out loadout))
		{
			JSON.Dictionary dictionary = JSON.Load(string.Format(LoadoutPathFormat, id)) as JSON.Dictionary;
			loadout = dictionary == null ? null : new AudioLoadout(id, null, dictionary, this);
			loadouts[id] = loadout;
		}
		return loadout;
	}

	public void LoadUgc(List<string> ugcPaths)
	{
		foreach (string ugcPath in ugcPaths)
		{
			if (!JSON.LoadUgcFile(ugcPath, "audio.json", out object parsed))
			{
				continue;
			}
			string ugcId = System.IO.Path.GetFileName(ugcPath);
			JSON.Dictionary dictionary = parsed as JSON.Dictionary;
			if (dictionary == null)
			{
				Metro.Debug.Log("AudioDatabase: Failed to parse UGC audio loadouts in {0}.", ugcId);
				continue;
			}
			foreach (string name in dictionary.Keys)
			{
				string id = string.Format("{0}-{1}", ugcId, name);
				JSON.Dictionary loadoutDictionary = dictionary.GetDictionary(name);
				if (loadoutDictionary != null && GetLoadout(id) == null)
				{
					loadouts[id] = new AudioLoadout(id, ugcId, loadoutDictionary, this);
				}
			}
		}
	}
}
