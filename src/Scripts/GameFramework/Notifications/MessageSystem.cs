/// <summary>
/// The studio's messages to the player (news, updates), shown on entering the menu or a game. They came
/// from the studio's message feed, which this version has no address for: LoadMessages finds none, so
/// there is nothing to show on entering the menu or a game.
/// </summary>
public class MessageSystem
{
	private static MessageSystem instance;

	public static MessageSystem Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new MessageSystem();
			}
			return instance;
		}
	}

	public void LoadMessages()
	{
		Metro.Debug.Log("MessageSystem: No message feed, no messages loaded.");
	}

	public void Update(float deltaTime)
	{
	}

	public void OnEnterMenu()
	{
	}

	public void OnEnterGame()
	{
	}
}
