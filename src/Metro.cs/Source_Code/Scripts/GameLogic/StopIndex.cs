// The two ends of a link (Link.stops[(int)StopIndex.X]).
public enum StopIndex
{
	START,
	END,
	COUNT
}
