/// <summary>
/// The ways a city can be played. The first four have their own unlock requirements (CityDefinition keeps
/// one list of required achievements for each); FAQ is the help screen's demonstration city.
/// </summary>
public enum GameMode
{
	CLASSIC,
	EXTREME,
	ZEN,
	SANDBOX,
	FAQ,
}
