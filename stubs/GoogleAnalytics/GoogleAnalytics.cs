// Stand-in for the Google Analytics component (outside code: an analytics service that a scene object
// sends the game's events and screens to). Here it only logs them; nothing is sent anywhere. Like the
// scene component it stands in for, its instance is the one last awoken, and there is none until one is
// created.
public class GoogleAnalytics : UnityEngine.MonoBehaviour
{
	public static GoogleAnalytics instance;

	public string Screen
	{
		set
		{
			UnityEngine.Debug.Log("GoogleAnalytics: Screen " + value);
		}
	}

	void Awake()
	{
		instance = this;
	}

	public void Event(string category, string action, string label = "", int value = -1)
	{
		UnityEngine.Debug.Log(string.Format("GoogleAnalytics: Event {0}/{1}/{2}/{3}", category, action, label, value));
	}
}
