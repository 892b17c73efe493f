// Why a game was archived (Game.CreateArchive).
public enum GameArchiveMotive
{
	PlayerQuit,
	AppDeactivated,
	DiagnosticsReport
}
