/// <summary>
/// Keeps the game clock in step with the audio pulses (one pulse per game hour). Every frame SyncTime fills the
/// game's TimeInterval. A clock that is starting (StartClock) or resuming (ResumeClock) stands still until the next
/// pulse the audio system has announced is reached, and runs from that moment on (Synced), so that game hours begin on
/// pulses; the game then corrects any drift at each pulse (Game.Update). While the scenario holds the Clock paused,
/// the time stands still too, and it resumes on a pulse once the clock is released.
/// </summary>
public class AudioSync
{
	private AudioSyncState state;
	private double startPulseTime;
	private bool wasClockPaused;

	public AudioSync()
	{
		Reset(AudioSyncState.StartClock);
	}

	public void Reset(AudioSyncState state)
	{
		State = state;
		wasClockPaused = false;
	}

	public AudioSyncState State
	{
		get
		{
			return state;
		}
		set
		{
			state = value;
			startPulseTime = -1.0;
		}
	}

	public bool IsSynced
	{
		get { return state == AudioSyncState.Synced; }
	}

	/// <summary>
	/// Fills the frame's time interval.
	/// </summary>
	/// <param name="deltaTime">The real time of the frame.</param>
	/// <param name="lastPulse">The DSP time of the latest pulse announced and not yet reached, or -1.</param>
	/// <param name="clock">The game clock.</param>
	/// <param name="time">The interval to fill.</param>
	public void SyncTime(float deltaTime, double lastPulse, Clock clock, TimeInterval time)
	{
		time.UnsyncedDelta = deltaTime;
		time.Delta = deltaTime;

		if (clock.IsPaused)
		{
			wasClockPaused = true;
			time.IsPaused = true;
			return;
		}
		if (wasClockPaused)
		{
			wasClockPaused = false;
			State = AudioSyncState.ResumeClock;
		}

		if (state == AudioSyncState.StartClock || state == AudioSyncState.ResumeClock)
		{
			time.IsPaused = true;

			if (startPulseTime < 0.0)
			{
				startPulseTime = lastPulse;
			}

			double dspTime = AudioSystem.Instance.DspTime;
			if (startPulseTime >= 0.0 && dspTime >= startPulseTime)
			{
				// Run the clock for the part of the frame after the pulse.
				time.Delta = UnityEngine.Mathf.Min(deltaTime, (float)(dspTime - startPulseTime));
				time.IsPaused = false;
				State = AudioSyncState.Synced;
			}
		}
	}
}
