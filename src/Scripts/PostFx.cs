using UnityEngine;

/// <summary>
/// The effects laid over the rendered scene: the blur behind menus and end screens (with its mask), the
/// vignette, the blackout while the resolution changes, and the photo flash. Each is a strength that is
/// tweened to its target; the vignette, blackout and flash are drawn as sprites on the overlay stage.
/// </summary>
public class PostFx
{
	public enum MaskState
	{
		DISABLE,
		RETAIN,
		ON,
		TO_BLUR,
	}

	private const float FlashDuration = 0.4f;

	private readonly FSprite vignetteSprite;
	private readonly FSprite blackoutSprite;
	private readonly FSprite flashSprite;

	public float BlurStrength { get; set; }
	public float BlurMaskStrength { get; set; }
	public float BlurLevelsStrength { get; set; }

	public PostFx()
	{
		Scene scene = Main.Instance.Scene;
		BlurLevelsStrength = 1.0f;

		vignetteSprite = new FSprite("Atlases/vignette", scene.VignettePartitionId, 0);
		blackoutSprite = new FSprite("Futile_White", scene.EffectPartitionId, 0);
		blackoutSprite.color = Color.black;
		flashSprite = new FSprite("Futile_White", scene.EffectPartitionId, 0);
		foreach (FSprite sprite in new[] { vignetteSprite, blackoutSprite, flashSprite })
		{
			scene.OverlayStage.AddChild(sprite);
		}
		Blackout = false;
		flashSprite.alpha = 0;
		HandleResolutionChanged((int) Futile.screen.pixelWidth, (int) Futile.screen.pixelHeight);
	}

	public float VignetteStrength
	{
		get { return vignetteSprite.alpha / 255.0f; }
		set { vignetteSprite.alpha = Mathf.RoundToInt(Mathf.Clamp01(value) * 255.0f); }
	}

	public bool Blackout
	{
		get { return blackoutSprite.alpha > 0; }
		set
		{
			Go.killAllTweensWithTarget(blackoutSprite);
			blackoutSprite.alpha = value ? 255 : 0;
		}
	}

	public void ConfigureBlur(float strength, MaskState maskState, float levelsStrength, float duration, float delay = 0.0f)
	{
		Go.killAllTweensWithTarget(this);
		GoTweenConfig config = new GoTweenConfig().floatProp("BlurStrength", strength).floatProp("BlurLevelsStrength", levelsStrength).setDelay(delay).setEaseType(GoEaseType.SineInOut);
		switch (maskState)
		{
			case MaskState.DISABLE:
				BlurMaskStrength = 0.0f;
				break;
			case MaskState.ON:
				BlurMaskStrength = 1.0f;
				break;
			case MaskState.TO_BLUR:
				config.floatProp("BlurMaskStrength", 1.0f);
				break;
		}
		Go.to(this, duration, config);
	}

	public void ConfigureVignette(float strength, float duration, float delay)
	{
		Go.killAllTweensWithTarget(vignetteSprite);
		Go.to(vignetteSprite, duration, new GoTweenConfig().intProp("alpha", Mathf.RoundToInt(Mathf.Clamp01(strength) * 255.0f)).setDelay(delay).setEaseType(GoEaseType.SineInOut));
	}

	public void FadeOutBlackout(float duration)
	{
		Go.to(blackoutSprite, duration, new GoTweenConfig().intProp("alpha", 0));
	}

	public void DoFlash()
	{
		flashSprite.alpha = 255;
		Go.to(flashSprite, FlashDuration, new GoTweenConfig().intProp("alpha", 0).setEaseType(GoEaseType.QuadOut));
	}

	public void HandleThemeChanged(Theme theme, bool isSnapping)
	{
		flashSprite.color = theme.BackgroundColor;
	}

	public void HandleResolutionChanged(int width, int height)
	{
		foreach (FSprite sprite in new[] { vignetteSprite, blackoutSprite, flashSprite })
		{
			sprite.width = Futile.screen.width;
			sprite.height = Futile.screen.height;
		}
	}
}
