// The way a train (or a cursor) runs along a line: with the order of its links or against it.
public enum LineDirection
{
	FORWARDS,
	BACKWARDS
}
