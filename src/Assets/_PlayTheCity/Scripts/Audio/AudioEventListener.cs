using System;
using System.Collections.Generic;

/// <summary>
/// The handlers of an audio module, each with the filter of the events it is called for. While the module is active
/// the audio system hands it every event when its time comes (AudioSystem.AddListener); it passes on those its
/// environment hears.
/// </summary>
public class AudioEventListener
{
	private AudioEnvironment environment;
	private List<AudioEventFilter> filters = new List<AudioEventFilter>();
	private List<Action<AudioEvent>> handlers = new List<Action<AudioEvent>>();

	public AudioEventListener(AudioEnvironment environment)
	{
		this.environment = environment;
	}

	public void Add(Action<AudioEvent> handler, AudioEventFilter filter)
	{
		filters.Add(filter);
		handlers.Add(handler);
	}

	public void Add(Action<AudioEvent> handler, AudioEventType types)
	{
		Add(handler, new AudioEventFilter(types));
	}

	public void Add(Action<AudioEvent> handler, UIEventType uiEventType, UIAudioProfile uiAudioProfile)
	{
		Add(handler, new AudioEventFilter(AudioEventType.UserInterface, uiEventType, uiAudioProfile));
	}

	public void Dispatch(AudioEvent audioEvent)
	{
		if (!environment.Hears(audioEvent))
		{
			return;
		}
		for (int i = 0; i < handlers.Count; i++)
		{
			if (filters[i].Matches(audioEvent))
			{
				handlers[i](audioEvent);
			}
		}
	}
}
