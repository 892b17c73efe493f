/// <summary>
/// The lines of the menu city that MenuCity names, so that the menu can recolour them as the player
/// picks a city and a mode.
/// </summary>
public enum MenuLine
{
	MODE,
	CITY,
	SECOND_MODE,
	THIRD_MODE,
	UGCCITY
}
