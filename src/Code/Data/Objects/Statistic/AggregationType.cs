// How a statistic's samples over a period are combined.
public enum AggregationType
{
	AVERAGE,
	MAXIMUM
}
