/// <summary>
/// The screens a game shows over the city; each one indexes Game's screen table.
/// </summary>
public enum GameScreen
{
	None = -1,
	Pause,
	GameOver,
	NewAsset,
	Photo,
	Statistics,
	Intro,
	Sigil,
	Buy,
	FAQ,
	Achievements,
	CompletedChallenge,
	GifCapture,
}
