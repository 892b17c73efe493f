// The speeds the game clock can run at: normal (Single) and fast forward (Double). While paused the audio pulses
// keep going at the slow variants of the chosen speed (SingleSlow, DoubleSlow), so the music slows instead of stopping.
public class TimeScale
{
	public static readonly TimeScale Single = new TimeScale(1.0f);
	public static readonly TimeScale Double = new TimeScale(2.0f);
	public static readonly TimeScale SingleSlow = new TimeScale(0.5f);
	public static readonly TimeScale DoubleSlow = new TimeScale(1.0f);

	private readonly float scale;

	private TimeScale(float scale)
	{
		this.scale = scale;
	}

	// Game time per second of real time.
	public float Scale
	{
		get
		{
			return scale;
		}
	}

	// The game time that passes in the given real time.
	public float ScaleTime(float time)
	{
		return time * scale;
	}
}
