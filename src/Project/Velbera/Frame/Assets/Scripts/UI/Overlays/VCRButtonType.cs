// The clock widget's time controls, in the order it lays out its buttons; indexes GeoFactory's VCR icons.
public enum VCRButtonType
{
	PAUSE,
	PLAY,
	FAST_FORWARD,
	SKIP_PREVIOUS,
	SKIP_NEXT,
}
