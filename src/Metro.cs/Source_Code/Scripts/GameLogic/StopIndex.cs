// The two ends of a link, as indexes into its stops (Link.stops[StopIndex.X]); callers use them as ints.
public static class StopIndex
{
	public const int START = 0;
	public const int END = 1;
	public const int COUNT = 2;
}
