/// <summary>
/// Whether the device reaches the internet, as its reachability service reports it.
/// </summary>
public enum InternetConnectivity
{
	NotConnected,
	Connected
}
