// The time that passed in one frame, as the game sees it. AudioSync fills it every frame (Game.Update): Delta is the
// real seconds the game clock advances by (kept in step with the audio clock), UnsyncedDelta the raw frame time,
// Scale the game speed and IsPaused whether the game clock stands still.
public class TimeInterval
{
	public float Delta;
	public float UnsyncedDelta;
	public TimeScale Scale = TimeScale.Single;
	public bool IsPaused;

	// The game time that passes in this frame: none while paused.
	public float ScaledDelta
	{
		get
		{
			return IsPaused ? 0.0f : UnpausedScaledDelta;
		}
	}

	// The game time this frame would take if the game were running.
	public float UnpausedScaledDelta
	{
		get
		{
			return Scale.ScaleTime(Delta);
		}
	}
}
