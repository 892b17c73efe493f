// Where the game clock is in following the audio clock (AudioSync.State): not running, starting, resuming after a
// pause, scaling its speed to catch up, or in step.
public enum AudioSyncState
{
	None,
	StartClock,
	ResumeClock,
	Scale,
	Synced
}
