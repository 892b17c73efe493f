using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A city's sound: its loadout's audio modules, listening to the events of that city (and, for the environment
/// that plays last, to those of no city, such as the user interface's), the timing of the notes on the pulses, the
/// harmony of the week (WeekIndex, which moves on as each new week's asset is chosen), the note of the bass (BassIndex,
/// which moves on each day) and the gain of each line, whose sound the others duck under while it is edited.
/// Audio.Environment is the environment that plays last.
/// </summary>
public class AudioEnvironment
{
	private static List<AudioEnvironment> environments = new List<AudioEnvironment>();

	/// <summary>
	/// The loadout the environment plays (Audio.Loadout).
	/// </summary>
	public readonly AudioLoadout loadout;

	private City city;
	private List<ImmediateAudioModule> modules;
	private AudioEventListener eventListener;
	private bool isActive;
	private int weekIndex;
	private int lastDay;
	private int editedLineIndex = -1;
	private float[] lineGains;

	public AudioEnvironment(AudioLoadout loadout, City city, Menu menu)
	{
		this.loadout = loadout;
		this.city = city;
		WeekIndex = 0;
		lastDay = city.Clock.Day;

		eventListener = new AudioEventListener(this);
		eventListener.Add(OnLineChanged, AudioEventType.LineChanged);
		AudioSystem.Instance.AddListener(eventListener);

		modules = loadout.CreateModules();
		environments.Add(this);
		Activate();
	}

	/// <summary>
	/// The environment that plays last, or null.
	/// </summary>
	public static AudioEnvironment Instance
	{
		get { return environments.Count > 0 ? environments[environments.Count - 1] : null; }
	}

	public City City
	{
		get { return city; }
	}

	/// <summary>
	/// Whether the gain of the city's sounds follows their distance from the view (City.GetGain).
	/// </summary>
	public bool IsGainDynamic { get; set; }

	/// <summary>
	/// The week of the harmony; setting it builds that week's harmony.
	/// </summary>
	public int WeekIndex
	{
		get
		{
			return weekIndex;
		}
		set
		{
			weekIndex = value;
			AudioHarmonyDefinition definition = loadout.GetHarmonyDefinition(weekIndex);
			Harmony = definition == null ? null : definition.CreateHarmony(loadout);
		}
	}

	/// <summary>
	/// The harmony of the week, or null if the loadout has none.
	/// </summary>
	public AudioHarmony Harmony { get; private set; }

	/// <summary>
	/// The note of the week's bass sequence.
	/// </summary>
	public int BassIndex { get; set; }

	public int PeepPulseStepCount
	{
		get { return loadout.PeepPulseStepCount; }
	}

	public int PeepPulseRhythm
	{
		get { return loadout.PeepPulseRhythm; }
	}

	public float PeepPulsePeriod
	{
		get { return loadout.PeepPulsePeriod; }
	}

	/// <summary>
	/// The offset, in master pulses, at which a note of the given event sounds after its pulse.
	/// </summary>
	public float GetNoteTiming(int pulseIndex, AudioEventType eventType, StationType stationType, bool isTransfer)
	{
		return loadout.GetNoteTiming(pulseIndex, eventType, stationType, isTransfer);
	}

	/// <summary>
	/// The gain of a line's sounds: 1, or lower while another line is edited.
	/// </summary>
	public float GetLineGain(int lineIndex)
	{
		if (lineGains == null || lineIndex < 0 || lineIndex >= lineGains.Length)
		{
			return 1.0f;
		}
		return lineGains[lineIndex];
	}

	/// <summary>
	/// Whether the environment's modules answer an event: one of its city while it plays and the city isn't muted,
	/// or one of no city if it is the environment that plays last.
	/// </summary>
	public bool Hears(AudioEvent audioEvent)
	{
		if (!isActive || city.IsAudioMuted)
		{
			return false;
		}
		City eventCity = audioEvent.City;
		return eventCity == null ? Instance == this : eventCity == city;
	}

	public void Update(TimeInterval time)
	{
		int day = city.Clock.Day;
		if (day > lastDay)
		{
			BassIndex += day - lastDay;
		}
		lastDay = day;

		int lineCount = city.MaxLineCount;
		if (lineGains == null || lineGains.Length != lineCount)
		{
			lineGains = new float[lineCount];
			for (int i = 0; i < lineCount; i++)
			{
				lineGains[i] = 1.0f;
			}
		}
		float step = time.UnsyncedDelta / Audio.LINE_SELECTED_GAIN_DURATION;
		for (int i = 0; i < lineCount; i++)
		{
			float target = editedLineIndex >= 0 && i != editedLineIndex ? Audio.LINE_EDITING_GAIN_OTHER_LINES : 1.0f;
			lineGains[i] = lineGains[i] < target ? Mathf.Min(lineGains[i] + step, target) : Mathf.Max(lineGains[i] - step, target);
		}
	}

	/// <summary>
	/// Silences the environment: its modules stop answering events and fade out what they hold.
	/// </summary>
	public void FadeOut()
	{
		if (!isActive)
		{
			return;
		}
		isActive = false;
		for (int i = 0; i < modules.Count; i++)
		{
			modules[i].Deactivate();
		}
	}

	/// <summary>
	/// Starts again from the first week, for a city that restarts.
	/// </summary>
	public void Reset()
	{
		WeekIndex = 0;
		BassIndex = 0;
		lastDay = city.Clock.Day;
		editedLineIndex = -1;
		lineGains = null;
		Activate();
	}

	/// <summary>
	/// Ends the environment, for a city that is released.
	/// </summary>
	public void Deactivate()
	{
		FadeOut();
		AudioSystem.Instance.RemoveListener(eventListener);
		environments.Remove(this);
	}

	private void Activate()
	{
		if (isActive)
		{
			return;
		}
		isActive = true;
		for (int i = 0; i < modules.Count; i++)
		{
			modules[i].Activate(this);
		}
	}

	private void OnLineChanged(AudioEvent audioEvent)
	{
		if (audioEvent.IsLineBeingEdited)
		{
			editedLineIndex = audioEvent.LineIndex;
		}
		else if (audioEvent.LineIndex == editedLineIndex)
		{
			editedLineIndex = -1;
		}
	}
}
