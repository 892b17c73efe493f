using System.Collections.Generic;

/// <summary>
/// Which events an audio module answers: a set of AudioEventTypes and, for user interface events, the UIEventType
/// and the UIAudioProfiles of their elements (None: any). In a loadout's module: "events" (AudioEventType names),
/// "ui" (a UIEventType name) and "profiles" (UIAudioProfile names).
/// </summary>
public class AudioEventFilter
{
	private AudioEventType types;
	private UIEventType uiEventType;
	private List<UIAudioProfile> uiAudioProfiles = new List<UIAudioProfile>();

	public AudioEventFilter(AudioEventType types, UIEventType uiEventType = UIEventType.None, params UIAudioProfile[] uiAudioProfiles)
	{
		this.types = types;
		this.uiEventType = uiEventType;
		foreach (UIAudioProfile uiAudioProfile in uiAudioProfiles)
		{
			if (uiAudioProfile != UIAudioProfile.None)
			{
				this.uiAudioProfiles.Add(uiAudioProfile);
			}
		}
	}

	public static AudioEventFilter FromJSON(JSON.Dictionary dictionary)
	{
		AudioEventType types = AudioEventType.Invalid;
		JSON.Array events = dictionary.GetArray("events");
		for (int i = 0; events != null && i < events.Count; i++)
		{
			AudioEventType type;
			if (System.Enum.TryParse(events.GetString(i), out type))
			{
				types |= type;
			}
		}

		UIEventType uiEventType;
		if (!System.Enum.TryParse(dictionary.GetString("ui", ""), out uiEventType))
		{
			uiEventType = UIEventType.None;
		}
		else
		{
			types |= AudioEventType.UserInterface;
		}

		List<UIAudioProfile> profiles = new List<UIAudioProfile>();
		JSON.Array profilesJSON = dictionary.GetArray("profiles");
		for (int i = 0; profilesJSON != null && i < profilesJSON.Count; i++)
		{
			UIAudioProfile profile;
			if (System.Enum.TryParse(profilesJSON.GetString(i), out profile))
			{
				profiles.Add(profile);
			}
		}

		return new AudioEventFilter(types, uiEventType, profiles.ToArray());
	}

	public bool Matches(AudioEvent audioEvent)
	{
		if ((audioEvent.Type & types) == AudioEventType.Invalid)
		{
			return false;
		}
		if (audioEvent.Type == AudioEventType.UserInterface)
		{
			if (uiEventType != UIEventType.None && audioEvent.UIEventType != uiEventType)
			{
				return false;
			}
			if (uiAudioProfiles.Count > 0 && !uiAudioProfiles.Contains(audioEvent.UIAudioProfile))
			{
				return false;
			}
		}
		return true;
	}
}
