using System.Collections.Generic;

/// <summary>
/// The music and sounds a city plays with, read from its loadout JSON:
/// "base": the id of the loadout it takes whatever it leaves out from;
/// "peepPulse": { "steps": peep steps in a master pulse, "rhythm": steps in the peeps' rhythm };
/// "noteTimings": by AudioEventType name, the offset in master pulses at which its notes sound after their pulse:
///     a number, a list of numbers taken in turn by pulse index, or an object of those by StationType name
///     ("default" for the other types); "transferDelay": the offset added for a transferring peep;
/// "values": named values (lists of note names) which the harmony refers to as "$name";
/// "harmony": the harmony of each week from the first (the last one holds on);
/// "modules": the audio modules that answer the game's events (type, name, sample, filter and settings).
/// </summary>
public class AudioLoadout
{
	private const int DefaultPeepPulseStepCount = 2;
	private const int DefaultPeepPulseRhythm = 1;

	private AudioDatabase database;
	private string baseId;
	private string ugcId;
	private int peepPulseStepCount;
	private int peepPulseRhythm;
	private Dictionary<AudioEventType, Dictionary<StationType, float[]>> noteTimings;
	private float? transferDelay;
	private Dictionary<string, Attribute> values = new Dictionary<string, Attribute>();
	private List<AudioHarmonyDefinition> harmonyDefinitions = new List<AudioHarmonyDefinition>();
	private JSON.Array modules;

	public AudioLoadout(string id, string ugcId, JSON.Dictionary dictionary, AudioDatabase database)
	{
		Id = id;
		this.ugcId = ugcId;
		this.database = database;
		baseId = dictionary.GetString("base");

		JSON.Dictionary peepPulse = dictionary.GetDictionary("peepPulse");
		if (peepPulse != null)
		{
			peepPulseStepCount = peepPulse.GetInt("steps", 0);
			peepPulseRhythm = peepPulse.GetInt("rhythm", 0);
		}

		JSON.Dictionary timings = dictionary.GetDictionary("noteTimings");
		if (timings != null)
		{
			noteTimings = new Dictionary<AudioEventType, Dictionary<StationType, float[]>>();
			foreach (string key in timings.Keys)
			{
				AudioEventType eventType;
				if (System.Enum.TryParse(key, out eventType))
				{
					noteTimings[eventType] = ReadTimings(timings[key]);
				}
			}
		}
		if (dictionary.ContainsKey("transferDelay"))
		{
			transferDelay = dictionary.GetFloat("transferDelay");
		}

		JSON.Dictionary valuesJSON = dictionary.GetDictionary("values");
		if (valuesJSON != null)
		{
			foreach (string key in valuesJSON.Keys)
			{
				values[key] = Attribute.FromJSON(valuesJSON[key]);
			}
		}

		JSON.Array harmony = dictionary.GetArray("harmony");
		if (harmony != null)
		{
			for (int i = 0; i < harmony.Count; i++)
			{
				AudioHarmonyDefinition definition = AudioHarmonyDefinition.FromJSON(this, i, harmony.GetDictionary(i));
				if (definition != null)
				{
					harmonyDefinitions.Add(definition);
				}
			}
		}

		modules = dictionary.GetArray("modules");
	}

	public string Id { get; private set; }

	/// <summary>
	/// The loadout this one is based on, or null.
	/// </summary>
	public AudioLoadout BaseLoadout
	{
		get
		{
			if (baseId == null)
			{
				return null;
			}
			AudioLoadout baseLoadout = database.GetLoadout(baseId);
			if (baseLoadout == null && ugcId != null)
			{
				baseLoadout = database.GetLoadout(string.Format("{0}-{1}", ugcId, baseId));
			}
			return baseLoadout == this ? null : baseLoadout;
		}
	}

	public int PeepPulseStepCount
	{
		get
		{
			if (peepPulseStepCount > 0)
			{
				return peepPulseStepCount;
			}
			AudioLoadout baseLoadout = BaseLoadout;
			return baseLoadout == null ? DefaultPeepPulseStepCount : baseLoadout.PeepPulseStepCount;
		}
	}

	public int PeepPulseRhythm
	{
		get
		{
			if (peepPulseRhythm > 0)
			{
				return peepPulseRhythm;
			}
			AudioLoadout baseLoadout = BaseLoadout;
			return baseLoadout == null ? DefaultPeepPulseRhythm : baseLoadout.PeepPulseRhythm;
		}
	}

	/// <summary>
	/// The length of the peeps' rhythm, in master pulses.
	/// </summary>
	public float PeepPulsePeriod
	{
		get { return (float)PeepPulseRhythm / PeepPulseStepCount; }
	}

	/// <summary>
	/// The offset, in master pulses, at which a note of the given event sounds after its pulse.
	/// </summary>
	public float GetNoteTiming(int pulseIndex, AudioEventType eventType, StationType stationType, bool isTransfer)
	{
		float timing = 0.0f;
		float[] timings = GetTimings(eventType, stationType);
		if (timings != null && timings.Length > 0)
		{
			int index = pulseIndex % timings.Length;
			timing = timings[index < 0 ? index + timings.Length : index];
		}
		if (isTransfer)
		{
			timing += TransferDelay;
		}
		return timing;
	}

	private float TransferDelay
	{
		get
		{
			if (transferDelay.HasValue)
			{
				return transferDelay.Value;
			}
			AudioLoadout baseLoadout = BaseLoadout;
			return baseLoadout == null ? 0.0f : baseLoadout.TransferDelay;
		}
	}

	private float[] GetTimings(AudioEventType eventType, StationType stationType)
	{
		Dictionary<StationType, float[]> timingsByType;
		if (noteTimings != null && noteTimings.TryGetValue(eventType, out timingsByType))
		{
			float[] timings;
			if (timingsByType.TryGetValue(stationType, out timings) || timingsByType.TryGetValue(StationType.NONE, out timings))
			{
				return timings;
			}
			return null;
		}
		AudioLoadout baseLoadout = BaseLoadout;
		return baseLoadout == null ? null : baseLoadout.GetTimings(eventType, stationType);
	}

	/// <summary>
	/// Reads a timing: a number, a list of numbers, or an object of those by StationType name ("default": NONE).
	/// </summary>
	private static Dictionary<StationType, float[]> ReadTimings(object json)
	{
		Dictionary<StationType, float[]> timingsByType = new Dictionary<StationType, float[]>();
		JSON.Dictionary dictionary = JSON.ToObject(json) as JSON.Dictionary;
		if (dictionary == null)
		{
			timingsByType[StationType.NONE] = ReadNumbers(json);
			return timingsByType;
		}
		foreach (string key in dictionary.Keys)
		{
			StationType stationType;
			if (key == "default")
			{
				timingsByType[StationType.NONE] = ReadNumbers(dictionary[key]);
			}
			else if (System.Enum.TryParse(key, out stationType))
			{
				timingsByType[stationType] = ReadNumbers(dictionary[key]);
			}
		}
		return timingsByType;
	}

	private static float[] ReadNumbers(object json)
	{
		JSON.Array array = JSON.ToObject(json) as JSON.Array;
		if (array == null)
		{
			array = new JSON.Array(new List<object> { json });
		}
		float[] numbers = new float[array.Count];
		for (int i = 0; i < array.Count; i++)
		{
			numbers[i] = array.GetFloat(i);
		}
		return numbers;
	}

	/// <summary>
	/// Gets one of the named values, from this loadout or its bases, or null.
	/// </summary>
	public Attribute GetValue(string name)
	{
		Attribute value;
		if (values.TryGetValue(name, out value))
		{
			return value;
		}
		AudioLoadout baseLoadout = BaseLoadout;
		return baseLoadout == null ? null : baseLoadout.GetValue(name);
	}

	/// <summary>
	/// Gets the harmony definition of a week (the last one for the weeks after it), or the base loadout's if this
	/// one defines none.
	/// </summary>
	public AudioHarmonyDefinition GetHarmonyDefinition(int weekIndex)
	{
		if (harmonyDefinitions.Count > 0)
		{
			return harmonyDefinitions[UnityEngine.Mathf.Clamp(weekIndex, 0, harmonyDefinitions.Count - 1)];
		}
		AudioLoadout baseLoadout = BaseLoadout;
		return baseLoadout == null ? null : baseLoadout.GetHarmonyDefinition(weekIndex);
	}

	/// <summary>
	/// Creates the audio modules of this loadout (or of its base, if it lists none).
	/// </summary>
	public List<ImmediateAudioModule> CreateModules()
	{
		if (modules == null)
		{
			AudioLoadout baseLoadout = BaseLoadout;
			return baseLoadout == null ? new List<ImmediateAudioModule>() : baseLoadout.CreateModules();
		}

		List<ImmediateAudioModule> created = new List<ImmediateAudioModule>(modules.Count);
		for (int i = 0; i < modules.Count; i++)
		{
			JSON.Dictionary module = modules.GetDictionary(i);
			if (module == null)
			{
				continue;
			}

			AudioEventFilter filter = AudioEventFilter.FromJSON(module);
			string sampleName = module.GetString("sample", "");
			bool isImportant = module.GetBool("important");
			float gain = module.GetFloat("gain", 1f);
			float pan = module.GetFloat("pan", -1f);
			string moduleName = module.GetString("name", "");
			float pitch = module.GetFloat("pitch", 1f);

			switch (module.GetString("type"))
			{
				case "SimpleSound":
					created.Add(new SimpleSound(filter, sampleName, isImportant, gain, pan, moduleName, pitch));
					break;

				case "SimpleLoop":
					created.Add(new SimpleLoop(filter, sampleName, isImportant, module.GetInt("channels", 1), module.GetFloat("fadeTime", 1f), gain, pan, moduleName, pitch));
					break;

				default:
					Metro.Debug.LogWarning("AudioLoadout {0}: Unknown audio module type {1}.", Id, module.GetString("type"));
					break;
			}
		}
		return created;
	}
}
