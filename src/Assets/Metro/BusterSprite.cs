using UnityEngine;

/// <summary>
/// The "not allowed" sign (a red ring struck through) drawn on the city where something can't be done:
/// over a station whose link is in error (LinkError), or where the player tried to place a station
/// (StationEditor). Its Scale and Alpha are tweened by its owners; Release takes it off the city.
/// </summary>
public class BusterSprite
{
	private const float Radius = 14.0f;
	private const float StrokeWidth = 3.5f;

	private FContainer container;
	private FGeoSprite sprite;

	public BusterSprite(City city)
	{
		FSolidBrush brush = new FSolidBrush(StrokeWidth, -1, -1);

		FPath ring = new FPath(true);
		ring.AddCircle(Vector2.zero, Radius, 1.0f);
		FGeo geo = ring.Stroke(brush, FStrokePosition.INNER, true);

		float bar = (Radius - StrokeWidth * 0.5f) * 0.7071f;
		FPath strike = new FPath(false);
		strike.AddPoint(new Vector2(-bar, bar));
		strike.AddPoint(new Vector2(bar, -bar));
		geo.AddGeo(strike.Stroke(brush, FStrokePosition.CENTER, true));

		sprite = new FGeoSprite(geo, Main.Instance.Scene.AssetPartitionId);
		container = new FContainer();
		container.AddChild(sprite);
		city.CityLayer.AssetLayer.AddChild(container);

		HandleThemeChanged(city.Theme);
	}

	public float Scale
	{
		get
		{
			return container.scale;
		}
		set
		{
			container.scale = value;
		}
	}

	public int Alpha
	{
		get
		{
			return container.alpha;
		}
		set
		{
			container.alpha = value;
		}
	}

	public void SetPosition(Vector2 position)
	{
		container.SetPosition(position);
	}

	public void HandleThemeChanged(Theme theme)
	{
		CircadianColor color = Profile.Instance.IsColorblindModeOn ? UI.Constants.COLORBLIND_ERROR_RED : UI.Constants.ERROR_RED;
		sprite.color = color.GetColor(theme);
	}

	public void Release()
	{
		container.RemoveFromContainer();
	}
}
