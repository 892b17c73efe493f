// The unit a statistic is shown in.
public enum Unit
{
	OTHER,
	TIME
}
