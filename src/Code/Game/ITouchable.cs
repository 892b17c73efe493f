using UnityEngine;

/// <summary>
/// A thing in the city that the player can touch (a station, a line, a train, a passenger): the game
/// finds it under the touch and hands it the touch's phases and taps.
/// </summary>
public interface ITouchable
{
	/// <summary>
	/// Whether the thing takes a touch only once the touch moves (else as soon as it begins).
	/// </summary>
	bool OnlyTouchOnMove { get; }

	void HandleTouchBegan(Game game, Vector2 position);

	void HandleTouchMoved(Game game, Vector2 position);

	void HandleTouchEnded(Game game, Vector2 position);

	void HandleTouchOver(Game game, Vector2 position);

	void HandleTouchOut(Game game, Vector2 position);

	void HandleSingleTap(Game game);

	void HandleDoubleTap(Game game);
}
