using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The audio system's clock (its timing part; the sound itself is another part of this class). While running it
/// announces the pulses of the music, one per game hour (0.8333 s of game time, so 0.8333 s of real time at the
/// single speed), PulseLatency ahead of the DSP time at which they sound: listeners of SignalPulse schedule their game
/// events against them. The pulse rate follows the time scale the game schedules, from the next pulse on. Scheduled
/// audio events are held until their DSP time while the system runs, then handed to the audio modules.
/// </summary>
public partial class AudioSystem
{
	private const float PULSE_PERIOD = 0.8333333f;

	private static AudioSystem instance;

	private bool isRunning;
	private double nextPulseTime = -1.0;
	private int pulseCount;
	private TimeScale scheduledPulseTimeScale = TimeScale.Single;
	private TimeScale activePulseTimeScale = TimeScale.Single;
	private List<AudioEvent> scheduledEvents = new List<AudioEvent>();
	private AudioDatabase database = new AudioDatabase();

	/// <summary>
	/// Raised for each pulse with its DSP time, its step in a day's cycle of 24 pulses and its number since the start.
	/// </summary>
	public event Action<double, int, int> SignalPulse;

	public static AudioSystem Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new AudioSystem();
			}
			return instance;
		}
	}

	/// <summary>
	/// Starts the pulses; isOutputAvailable says whether the audio output has started its DSP clock.
	/// </summary>
	public void Start(bool isOutputAvailable)
	{
		isRunning = true;
		nextPulseTime = -1.0;
		pulseCount = 0;
	}

	public void Stop()
	{
		isRunning = false;
		scheduledEvents.Clear();
	}

	public bool IsRunning
	{
		get { return isRunning; }
	}

	public void Update(float deltaTime)
	{
		if (!isRunning)
		{
			return;
		}

		double dspTime = DspTime;
		if (nextPulseTime < 0.0)
		{
			nextPulseTime = dspTime + PulseLatency;
		}
		while (nextPulseTime <= dspTime + PulseLatency)
		{
			activePulseTimeScale = scheduledPulseTimeScale;

			double pulseTime = nextPulseTime;
			int pulseNumber = pulseCount;
			pulseCount++;
			nextPulseTime += PULSE_PERIOD / activePulseTimeScale.Scale;

			if (SignalPulse != null)
			{
				SignalPulse(pulseTime, pulseNumber % 24, pulseNumber);
			}
		}

		DispatchEvents(dspTime);
	}

	/// <summary>
	/// The time of the audio clock, which runs with the frames.
	/// </summary>
	public double DspTime
	{
		get { return AudioSettings.dspTime; }
	}

	/// <summary>
	/// How long before it sounds (in real seconds) a pulse is announced, and so how far ahead the game schedules
	/// the events that play on it.
	/// </summary>
	public float PulseLatency
	{
		get { return 0.2f; }
	}

	public void ScheduleEvent(AudioEvent audioEvent)
	{
		if (isRunning && audioEvent != null)
		{
			scheduledEvents.Add(audioEvent);
		}
	}

	/// <summary>
	/// The time scale the pulses are to run at from the next pulse on.
	/// </summary>
	public TimeScale ScheduledPulseTimeScale
	{
		get { return scheduledPulseTimeScale; }
		set { scheduledPulseTimeScale = value; }
	}

	/// <summary>
	/// The time scale of the latest pulse.
	/// </summary>
	public TimeScale ActivePulseTimeScale
	{
		get { return activePulseTimeScale; }
	}

	public AudioDatabase Database
	{
		get { return database; }
	}
}
