// Stands in for Main.IsMobile, the one member of Main that Constants reads, while Main doesn't build (see Tests.csproj).
public class Main
{
	public static bool IsMobile { get { return false; } }
}
