// Stand-in for Futile's GoKit support (RXGoKitSupport, outside code): the config extension the game calls.
using Prime31.GoKit;

public static class RXGoKitExtensions
{
	// When the tween ends, its target node leaves its container.
	public static GoTweenConfig removeWhenComplete(this GoTweenConfig config)
	{
		return config.onComplete(tween => ((FNode) ((GoTween) tween).target).RemoveFromContainer());
	}
}
