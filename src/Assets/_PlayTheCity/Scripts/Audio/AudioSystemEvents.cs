using System.Collections.Generic;

/// <summary>
/// The audio system's events (the other part of this class is its clock): when the time of a scheduled event comes,
/// the system hands it to the listeners of the active audio modules, in the order of the events' times.
/// </summary>
public partial class AudioSystem
{
	private List<AudioEventListener> listeners = new List<AudioEventListener>();
	private List<AudioEvent> dueEvents = new List<AudioEvent>();

	public void AddListener(AudioEventListener listener)
	{
		if (!listeners.Contains(listener))
		{
			listeners.Add(listener);
		}
	}

	public void RemoveListener(AudioEventListener listener)
	{
		listeners.Remove(listener);
	}

	/// <summary>
	/// Hands the events due by the given DSP time to the listeners.
	/// </summary>
	private void DispatchEvents(double dspTime)
	{
		dueEvents.Clear();
		for (int i = 0; i < scheduledEvents.Count; i++)
		{
			if (scheduledEvents[i].DspTime <= dspTime)
			{
				dueEvents.Add(scheduledEvents[i]);
			}
		}
		if (dueEvents.Count == 0)
		{
			return;
		}
		scheduledEvents.RemoveAll(audioEvent => audioEvent.DspTime <= dspTime);
		dueEvents.Sort((a, b) => a.DspTime != b.DspTime ? a.DspTime.CompareTo(b.DspTime) : a.Id.CompareTo(b.Id));

		AudioEvent[] events = dueEvents.ToArray();
		dueEvents.Clear();
		for (int i = 0; i < events.Length; i++)
		{
			AudioEventListener[] currentListeners = listeners.ToArray();
			for (int j = 0; j < currentListeners.Length; j++)
			{
				currentListeners[j].Dispatch(events[i]);
			}
		}
	}
}
