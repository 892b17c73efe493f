using UnityEngine;

/// <summary>
/// The overcrowding timer of a station (StationTimer): a disc around the station, drawn in the station warning layer,
/// that fills as the timer runs out. It grows in when it appears unless its completion is forced, and shrinks away
/// when released.
/// </summary>
public class TimerSpriteBatched
{
	private const float RADIUS = 30f;
	private const float TRANSITION_DURATION = 0.45f;
	private const int ALPHA = 200;

	private Station station;
	private TimerSprite sprite;
	private GoTween transition;

	public TimerSpriteBatched(Station station)
	{
		this.station = station;

		sprite = new TimerSprite(station.Position, RADIUS, Main.Instance.Scene.StationWarningPartitionId);
		sprite.Color = GetColor();
		sprite.scale = 0f;
		station.City.CityLayer.StationWarningLayer.AddChild(sprite);

		transition = Go.to(sprite, TRANSITION_DURATION, new GoTweenConfig()
			.floatProp("scale", station.City.StationZoomScale)
			.setEaseType(GoEaseType.BackOut));
	}

	public float Completion
	{
		get { return sprite.Completion; }
		set { sprite.Completion = value; }
	}

	/// <summary>
	/// Shows the completion at once, without the transition in.
	/// </summary>
	public void ForceCompletion(float completion)
	{
		StopTransition();
		sprite.scale = station.City.StationZoomScale;
		sprite.Completion = completion;
	}

	public void HandleThemeChanged()
	{
		sprite.Color = GetColor();
	}

	public void Release()
	{
		StopTransition();
		Go.to(sprite, TRANSITION_DURATION, new GoTweenConfig()
			.floatProp("scale", 0f)
			.setEaseType(GoEaseType.BackIn)
			.removeWhenComplete());
	}

	private void StopTransition()
	{
		if (transition != null)
		{
			transition.destroy();
			transition = null;
		}
	}

	private Color32 GetColor()
	{
		Color32 color = UI.Constants.DARK_GREY.GetColor(station.Theme);
		color.a = ALPHA;
		return color;
	}
}
