/// <summary>
/// Why a histogram request failed: no connection, or data the panel can't draw.
/// </summary>
public enum HistogramError
{
	ConnectionError,
	NilTopScore,
	InvalidBucketsList,
	BucketMismatch
}
