/// <summary>
/// Which sounds a UI element makes: the audio system picks its responses to a UI event by the profile of
/// the element that raised it.
/// </summary>
public enum UIAudioProfile
{
	None,
	Generic,
	Back,
	Button,
	Checkbox,
	ArrowLeft,
	ArrowRight,
	StartGame,
	Save,
	Lock,
	Picture,
	MovieControl,
	Play,
	Pause,
	FastForward,
	Clock,
	Line,
	Asset,
	AssetHandle,
	NewAsset,
	Statistic,
	Statistics,
	StatisticsGraph
}
