/// <summary>
/// The controls of a clock or a replay: what a VCRButton does and which icon it shows.
/// </summary>
public enum VCRButtonType
{
	PAUSE,
	PLAY,
	FAST_FORWARD,
	SKIP_PREVIOUS,
	SKIP_NEXT
}
