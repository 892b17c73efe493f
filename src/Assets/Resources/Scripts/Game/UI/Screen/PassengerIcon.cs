using UnityEngine;

/// <summary>
/// The sigil, drawn large in the middle of the screen when the player has traced it with their lines
/// (SigilScreen): it fades in over the blurred city and fades out, leaving the stage, when the screen closes.
/// </summary>
public class PassengerIcon : FContainer
{
	private const float SigilSize = 400.0f;

	private FGeoSprite sigil;
	private GoTween fadeTween;

	public PassengerIcon()
	{
		sigil = GeoFactory.Instance.GetSigilSprite(SigilSize * Main.AspectRatioDelta);
		sigil.color = UI.Constants.BLACK;
		AddChild(sigil);

		alpha = 0;
	}

	public void FadeIn(float duration, float delay)
	{
		StopFade();
		fadeTween = Go.to(this, duration, new GoTweenConfig().intProp("alpha", 255).setEaseType(GoEaseType.SineInOut).setDelay(delay));
	}

	/// <summary>
	/// Fades the sigil out, then takes it off the stage.
	/// </summary>
	public void FadeOut(float duration, float delay)
	{
		StopFade();
		fadeTween = Go.to(this, duration, new GoTweenConfig().intProp("alpha", 0).setEaseType(GoEaseType.SineInOut).setDelay(delay));
		fadeTween.setOnCompleteHandler((c) => RemoveFromContainer());
	}

	private void StopFade()
	{
		if (fadeTween != null)
		{
			fadeTween.destroy();
			fadeTween = null;
		}
	}
}
