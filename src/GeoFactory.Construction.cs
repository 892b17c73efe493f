using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// GeoFactory's constructor, which builds the shared geometry (unit shapes, padlocks, shouts, VCR and asset
/// icons), its caches, and the icons that have no drawing in the code, which get the plainest geometry that
/// stands for them.
/// </summary>
public partial class GeoFactory
{
	private const int SHOUT_FRAME_COUNT = 8;

	private List<StationGeo> stationGeos = new List<StationGeo>();
	private List<RailcarGeo> railcarGeos = new List<RailcarGeo>();
	private FGeo[] arrowheadGeo = new FGeo[2];
	private FGeo[] vcrIconGeo;
	private FGeo[] padlockGeo;
	private FGeo[] assetIconGeos;
	// The peeps' shout, frame by frame (GetShoutSprite shows the frames as the atlas elements "peepShout<frame>").
	private FGeo[] shoutGeos;

	public GeoFactory()
	{
		BuildUnitGeos();

		padlockGeo = new FGeo[] { BuildPadlockGeo(false), BuildPadlockGeo(true) };

		shoutGeos = new FGeo[SHOUT_FRAME_COUNT];
		for (int i = 0; i < shoutGeos.Length; i++)
		{
			shoutGeos[i] = BuildShoutGeo(i);
		}

		vcrIconGeo = new FGeo[(int)VCRButtonType.SKIP_NEXT + 1];
		for (int i = 0; i < vcrIconGeo.Length; i++)
		{
			vcrIconGeo[i] = BuildVCRIcon((VCRButtonType)i);
		}

		// Icons whose drawing isn't in the code: a camera's body, a GIF's film frame, a globe's disc, a photo's frame.
		// Each is built at once, as every geo the factory keeps: an unbuilt geo holds one of FGeo's three scaffolds.
		cameraGeo = BuildRectangle(0.8f, 0.55f);
		cameraGeo.Build();
		gifGeo = BuildRectangle(0.9f, 0.6f);
		gifGeo.Build();
		globeGeo = BuildUnitCirclePath(1.0f, 0.5f, Vector2.zero).Fill(FFillType.TriangleFanMidpoint);
		globeGeo.Build();
		FPath frame = new FPath(true);
		frame.AddPoint(new Vector2(-0.5f, -0.5f));
		frame.AddPoint(new Vector2(-0.5f, 0.5f));
		frame.AddPoint(new Vector2(0.5f, 0.5f));
		frame.AddPoint(new Vector2(0.5f, -0.5f));
		photoFrameGeo = frame.Stroke(new FSolidBrush(0.08f), FStrokePosition.INNER, true);
		photoFrameGeo.Build();

		assetIconGeos = new FGeo[System.Enum.GetValues(typeof(AssetType)).Length];
		for (int i = 0; i < assetIconGeos.Length; i++)
		{
			AssetType type = (AssetType)i;
			assetIconGeos[i] = IsAssetIconStreamed(type) ? BuildPlainAssetIconGeo(type) : BuildAssetIconGeo(type, null);
		}
	}

	//=====================================================================================
	// Unit shapes: a circle of radius 1 at four resolutions, a square from -1 to 1
	//=====================================================================================

	public FGeo UnitSquare { get { return unitSquare; } }
	public FGeo UnitCircle { get { return unitCircle; } }
	public FGeo UnitCircleLarge { get { return unitCircleLarge; } }
	public FGeo UnitCircleSmall { get { return unitCircleSmall; } }
	public FGeo UnitCircleTiny { get { return unitCircleTiny; } }

	// The circle resolution follows the display scale (Main.ConfigureResolution): rebuild what depends on it.
	public void HandleResolutionChanged()
	{
		BuildUnitGeos();
		stationGeos.Clear();
	}

	private void BuildUnitGeos()
	{
		unitCirclePath = BuildUnitCirclePath(1.0f);
		unitCircle = unitCirclePath.Fill(FFillType.TriangleFanMidpoint);
		unitCircle.Build();
		unitCircleLarge = BuildUnitCircle(2.0f);
		unitCircleSmall = BuildUnitCircle(0.5f);
		unitCircleTiny = BuildUnitCircle(0.25f);

		FPath square = new FPath(4, true);
		square.SetPoint(0, new Vector2(-1, -1));
		square.SetPoint(1, new Vector2(-1, 1));
		square.SetPoint(2, new Vector2(1, 1));
		square.SetPoint(3, new Vector2(1, -1));
		unitSquare = square.Fill(FFillType.TriangleFan);
		unitSquare.Build();
	}

	// Clockwise from the top, as the timers (GetTimerRing, GetTimerCentre) walk it.
	private FPath BuildUnitCirclePath(float resolutionScale)
	{
		return BuildUnitCirclePath(resolutionScale, 1.0f, Vector2.zero);
	}

	private FPath BuildUnitCirclePath(float resolutionScale, float radius, Vector2 centre)
	{
		int numSegments = Mathf.Max(8, Mathf.CeilToInt(Constants.CIRCLE_RESOLUTION * resolutionScale));
		FPath path = new FPath(numSegments, true);
		for (int i = 0; i < numSegments; i++)
		{
			float angle = (float)i / numSegments * Mathf.PI * 2.0f;
			path.SetPoint(i, centre + new Vector2(Mathf.Sin(angle), Mathf.Cos(angle)) * radius);
		}
		return path;
	}

	private FGeo BuildUnitCircle(float resolutionScale)
	{
		FGeo geo = BuildUnitCirclePath(resolutionScale).Fill(FFillType.TriangleFanMidpoint);
		geo.Build();
		return geo;
	}

	//=====================================================================================
	// Asset icons that BuildAssetIconGeo reads from a stream of icon data the game doesn't ship
	//=====================================================================================

	private static bool IsAssetIconStreamed(AssetType type)
	{
		return type == AssetType.Tram || type == AssetType.Carriage || type == AssetType.Line || type == AssetType.Bridge || type == AssetType.Interchange;
	}

	private FGeo BuildPlainAssetIconGeo(AssetType type)
	{
		FGeo geo;
		switch (type)
		{
			case AssetType.Line:
				// A stretch of line.
				geo = BuildRectangle(0.8f, 0.18f);
				break;
			case AssetType.Interchange:
				// The ring an interchange puts round its station.
				geo = BuildUnitCirclePath(1.0f, 0.4f, Vector2.zero).Stroke(new FSolidBrush(0.1f), FStrokePosition.INNER, true);
				break;
			case AssetType.Bridge:
				// A deck over two piers.
				geo = BuildRectangle(0.8f, 0.12f, 0.12f);
				geo.AddGeo(BuildRectangle(0.1f, 0.3f, -0.1f, -0.2f));
				geo.AddGeo(BuildRectangle(0.1f, 0.3f, -0.1f, 0.2f));
				break;
			default:
				// A railcar, side on.
				geo = BuildRectangle(0.7f, 0.36f);
				break;
		}
		geo.Build();
		return geo;
	}

	private static FGeo BuildRectangle(float width, float height, float y = 0, float x = 0)
	{
		FPath path = new FPath(4, true);
		path.SetPoint(0, new Vector2(x - width * 0.5f, y - height * 0.5f));
		path.SetPoint(1, new Vector2(x - width * 0.5f, y + height * 0.5f));
		path.SetPoint(2, new Vector2(x + width * 0.5f, y + height * 0.5f));
		path.SetPoint(3, new Vector2(x + width * 0.5f, y - height * 0.5f));
		return path.Fill(FFillType.TriangleFan);
	}

	//=====================================================================================
	// Icons with no drawing in the code
	//=====================================================================================

	// The studio's button: a disc of the given diameter.
	public FInstancedGeoSprite GetVALBERA(float size, Color32 fillColor)
	{
		return new FInstancedGeoSprite(unitCircleLarge, Main.Instance.Scene.MenuDetailPartitionId, 1, FInstancedGeoShader.Standard)
		{
			scale = size * 0.5f,
			color = fillColor
		};
	}

	// A bird: a body with a raised wing and a beak.
	public FInstancedGeoSprite GetTwitter(float size, Color32 fillColor, int layer = 1)
	{
		if (twitterGeo == null)
		{
			FPath path = new FPath(true);
			path.AddPoint(new Vector2(-0.35f, 0.05f));
			path.AddPoint(new Vector2(-0.2f, 0.3f));
			path.AddPoint(new Vector2(-0.05f, 0.1f));
			path.AddPoint(new Vector2(0.15f, 0.15f));
			path.AddPoint(new Vector2(0.25f, 0.25f));
			path.AddPoint(new Vector2(0.4f, 0.2f));
			path.AddPoint(new Vector2(0.3f, 0.1f));
			path.AddPoint(new Vector2(0.25f, -0.1f));
			path.AddPoint(new Vector2(0.05f, -0.25f));
			path.AddPoint(new Vector2(-0.3f, -0.25f));
			path.AddPoint(new Vector2(-0.1f, -0.15f));
			twitterGeo = path.Fill(FFillType.Concave, null, true);
			twitterGeo.Build();
		}
		return new FInstancedGeoSprite(twitterGeo, Main.Instance.Scene.MenuDetailPartitionId, layer, FInstancedGeoShader.Standard)
		{
			scale = size,
			color = fillColor
		};
	}

	// A speech bubble.
	public FInstancedGeoSprite GetForum(float size, Color32 fillColor, int layer = 1)
	{
		if (forumGeo == null)
		{
			FPath path = new FPath(true);
			path.AddPoint(new Vector2(-0.4f, -0.1f));
			path.AddPoint(new Vector2(-0.4f, 0.3f));
			path.AddPoint(new Vector2(0.4f, 0.3f));
			path.AddPoint(new Vector2(0.4f, -0.1f));
			path.AddPoint(new Vector2(-0.05f, -0.1f));
			path.AddPoint(new Vector2(-0.25f, -0.3f));
			path.AddPoint(new Vector2(-0.2f, -0.1f));
			forumGeo = path.Fill(FFillType.Concave, null, true);
			forumGeo.Build();
		}
		return new FInstancedGeoSprite(forumGeo, Main.Instance.Scene.MenuDetailPartitionId, layer, FInstancedGeoShader.Standard)
		{
			scale = size,
			color = fillColor
		};
	}

	// A station changing shape: a circle's outline beside a square's.
	public FInstancedGeoSprite GetStationChange(float size, Color32 fillColor, int layer = 1)
	{
		if (stationChangeGeo == null)
		{
			FPath circle = BuildUnitCirclePath(0.5f, 0.2f, new Vector2(-0.22f, 0));
			stationChangeGeo = circle.Stroke(new FSolidBrush(0.07f), FStrokePosition.INNER, true);

			FPath square = new FPath(4, true);
			square.SetPoint(0, new Vector2(0.04f, -0.18f));
			square.SetPoint(1, new Vector2(0.04f, 0.18f));
			square.SetPoint(2, new Vector2(0.4f, 0.18f));
			square.SetPoint(3, new Vector2(0.4f, -0.18f));
			stationChangeGeo.AddGeo(square.Stroke(new FSolidBrush(0.07f), FStrokePosition.INNER, true));
			stationChangeGeo.Build();
		}
		return new FInstancedGeoSprite(stationChangeGeo, Main.Instance.Scene.MenuDetailPartitionId, layer, FInstancedGeoShader.Standard)
		{
			scale = size,
			color = fillColor
		};
	}

	// Passengers waiting: level + 1 passengers (small discs) in a row that fits in size.
	public FContainer GetPassengerLevel(float size, Color32 fillColor, int layer, int level)
	{
		FContainer container = new FContainer();
		int count = level + 1;
		float spacing = size / count;
		for (int i = 0; i < count; i++)
		{
			FInstancedGeoSprite passenger = new FInstancedGeoSprite(unitCircleSmall, Main.Instance.Scene.MenuDetailPartitionId, layer, FInstancedGeoShader.Standard)
			{
				scale = Mathf.Min(spacing, size * 0.5f) * 0.35f,
				color = fillColor
			};
			passenger.x = (i - (count - 1) * 0.5f) * spacing;
			container.AddChild(passenger);
		}
		return container;
	}
}
