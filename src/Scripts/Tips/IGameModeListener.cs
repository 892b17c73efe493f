/// <summary>
/// Told by Profile (AddGameModeListener) when the player picks another game mode.
/// </summary>
public interface IGameModeListener
{
	void HandleGameModeChanged(GameMode newGameMode);
}
