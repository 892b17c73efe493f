/// <summary>
/// The web player build's view of the page that hosts it.
/// </summary>
public class WebPlayer
{
	public static readonly WebPlayer Instance = new WebPlayer();

	/// <summary>
	/// Whether the game runs in its own site's page (which holds the buy link) rather than one hosted elsewhere.
	/// Only the web player runs in a page; every other build is not local.
	/// </summary>
	public bool IsLocal
	{
		get { return false; }
	}
}
