using UnityEngine;

/// <summary>
/// A timer drawn as a disc that fills clockwise from midnight as its completion goes from 0 to 1 (empty at 0), in
/// the UI's dark grey unless given a colour.
/// </summary>
public class TimerSprite : FContainer
{
	// The disc is redrawn when its completion has changed by this much, or reaches an end.
	private const float REDRAW_STEP = 0.005f;

	private float radius;
	private int partitionId;
	private float completion;
	private float drawnCompletion = -1f;
	private Color32 color;
	private bool hasColor;
	private FGeoSprite sprite;

	public TimerSprite(Vector2 position, float radius, int partitionId = -1)
	{
		this.radius = radius;
		this.partitionId = partitionId == -1 ? Main.Instance.Scene.MenuDetailPartitionId : partitionId;
		SetPosition(position);
	}

	public float Completion
	{
		get
		{
			return completion;
		}
		set
		{
			completion = Mathf.Clamp01(value);
			if (Mathf.Abs(completion - drawnCompletion) >= REDRAW_STEP || completion <= 0f || completion >= 1f)
			{
				Redraw();
			}
		}
	}

	public Color32 Color
	{
		get
		{
			return hasColor ? color : UI.Constants.DARK_GREY.GetColor(null);
		}
		set
		{
			color = value;
			hasColor = true;
			if (sprite != null)
			{
				sprite.color = color;
			}
		}
	}

	private void Redraw()
	{
		if (completion == drawnCompletion)
		{
			return;
		}
		drawnCompletion = completion;

		if (sprite != null)
		{
			sprite.RemoveFromContainer();
			sprite = null;
		}
		if (completion > 0f)
		{
			sprite = GeoFactory.Instance.GetTimerCentre(radius, true, completion, partitionId, 1);
			sprite.color = Color;
			AddChild(sprite);
		}
	}
}
