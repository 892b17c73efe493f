// Stand-in for Futile, FutileParams and FScreen (outside code, the game's modified fork): the
// MonoBehaviour that owns the stages, the screen metrics (chosen from the resolution levels), the atlas
// and touch managers, and the per-frame signals. Nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine;

public class Futile : MonoBehaviour
{
	private static Futile _instance;

	// Set by the screen from the resolution level (declared before the screen so that it sets them last).
	public static float displayScale = 1;
	public static float displayScaleInverse = 1;
	public static float resourceScale = 1;
	public static float resourceScaleInverse = 1;
	public static string resourceSuffix = "";

	public static FScreen screen = new FScreen(new FutileParams(true, true, false, false, true));
	public static FAtlasManager atlasManager = new FAtlasManager();
	public static FTouchManager touchManager = new FTouchManager();
	public static Color32 white = new Color32(255, 255, 255, 255);
	public static FAtlasElement whiteElement = atlasManager.GetElementWithName("Futile_White");
	public static int baseRenderQueueDepth = 3000;

	private static List<FStage> _stages = new List<FStage>();

	public event Action SignalEarlyUpdate;
	public event Action SignalUpdate;
	public event Action SignalLateUpdate;

	private Camera _camera;
	private bool _shouldCollectGarbage;

	// Unity's scene would hold the Futile object; here it is made on first use.
	public static Futile instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new GameObject("Futile").AddComponent<Futile>();
			}
			return _instance;
		}
	}

	public Camera camera
	{
		get
		{
			if (_camera == null)
			{
				_camera = new GameObject("Camera").AddComponent<Camera>();
			}
			return _camera;
		}
	}

	public void Init(FutileParams futileParams)
	{
		screen = new FScreen(futileParams);
		camera.backgroundColor = futileParams.backgroundColor;
	}

	public static void AddStage(FStage stage)
	{
		if (_stages.Contains(stage))
		{
			_stages.Remove(stage);
		}
		_stages.Add(stage);
		stage.HandleAddedToStage();
	}

	// Touch priorities follow the drawing order (assigned when a touch begins, the only time they are read).
	internal static void AssignDepths()
	{
		int depth = 0;
		for (int i = 0; i < _stages.Count; i++)
		{
			depth = _stages[i].AssignDepth(depth);
		}
	}

	public void Resize(int width, int height)
	{
		screen.Configure(width, height);
	}

	public void Redraw()
	{
		RedrawStages(true);
	}

	public void ForceGarbageCollectionNextUpdate()
	{
		_shouldCollectGarbage = true;
	}

	// Called by the engine each frame.
	private void Update()
	{
		screen.Update();

		touchManager.Update();

		if (SignalEarlyUpdate != null)
		{
			SignalEarlyUpdate();
		}

		if (SignalUpdate != null)
		{
			SignalUpdate();
		}

		RedrawStages(false);

		if (_shouldCollectGarbage)
		{
			_shouldCollectGarbage = false;
			GC.Collect();
		}
	}

	// Called by the engine each frame, after every Update.
	private void LateUpdate()
	{
		if (SignalLateUpdate != null)
		{
			SignalLateUpdate();
		}
	}

	// True while the stages redraw, top down: each container's concatenated matrix is then up to date before its children's.
	internal static bool isRedrawingStages;

	private static void RedrawStages(bool shouldForceDirty)
	{
		List<FStage> stages = new List<FStage>(_stages);
		isRedrawingStages = true;
		for (int i = 0; i < stages.Count; i++)
		{
			stages[i].Redraw(shouldForceDirty, false, false);
		}
		isRedrawingStages = false;
	}

	// For the player: one line per visible label on the stages, in drawing order, as
	// "<x> <y> <text>" with the label's position in screen pixels from the bottom left.
	public static List<string> DescribeLabels()
	{
		List<string> lines = new List<string>();
		for (int i = 0; i < _stages.Count; i++)
		{
			FStage stage = _stages[i];
			if (!stage.isVisible || stage.alpha <= 0)
			{
				continue;
			}
			stage.VisitVisible(node =>
			{
				FLabel label = node as FLabel;
				if (label == null)
				{
					return;
				}
				Vector2 global = label.LocalToGlobal(Vector2.zero);
				int px = Mathf.RoundToInt(global.x * displayScale + screen.originX * screen.pixelWidth);
				int py = Mathf.RoundToInt(global.y * displayScale + screen.originY * screen.pixelHeight);
				lines.Add(px + " " + py + " " + label.GetText().Replace("\n", "\\n"));
			});
		}
		return lines;
	}
}

public class FutileParams
{
	public class ResolutionLevel
	{
		public float maxLength;
		public float displayScale;
		public float resourceScale;
		public string resourceSuffix;
	}

	public List<ResolutionLevel> resLevels = new List<ResolutionLevel>();
	public bool shouldLerpToNearestResolutionLevel = false;
	public Color backgroundColor = Color.black;
	public Vector2 origin = new Vector2(0.5f, 0.5f);

	// Which orientations the game supports (not used without a device).
	public FutileParams(bool supportsLandscapeLeft, bool supportsLandscapeRight, bool supportsPortrait, bool supportsPortraitUpsideDown, bool supportsOther)
	{
	}

	public void AddResolutionLevel(float maxLength, float displayScale, float resourceScale, string resourceSuffix)
	{
		ResolutionLevel level = new ResolutionLevel();
		level.maxLength = maxLength;
		level.displayScale = displayScale;
		level.resourceScale = resourceScale;
		level.resourceSuffix = resourceSuffix;
		resLevels.Add(level);
		resLevels.Sort((a, b) => a.maxLength.CompareTo(b.maxLength));
	}
}

public class FScreen
{
	// A fork-only tweak of the loading screen sprite's size.
	public static float loadingScaleModifier = 1;

	private FutileParams _params;

	public float width;
	public float height;
	public float halfWidth;
	public float halfHeight;
	public float pixelWidth;
	public float pixelHeight;
	internal float originX;
	internal float originY;

	// Raised when the screen's size changes (true when due to an orientation change).
	public event Action<bool> SignalResize;

	public FScreen(FutileParams futileParams)
	{
		_params = futileParams;
		originX = futileParams.origin.x;
		originY = futileParams.origin.y;
		Configure(Screen.width, Screen.height);
	}

	public ScreenOrientation currentOrientation
	{
		get { return ScreenOrientation.LandscapeLeft; }
	}

	// Picks the smallest resolution level whose max length holds the screen's longer side (else the
	// largest) and derives the display scale and the point size of the screen from it.
	internal void Configure(int newPixelWidth, int newPixelHeight)
	{
		pixelWidth = newPixelWidth;
		pixelHeight = newPixelHeight;
		float length = Math.Max(pixelWidth, pixelHeight);

		float newDisplayScale = 1;
		float newResourceScale = 1;
		string newSuffix = "";
		List<FutileParams.ResolutionLevel> levels = _params.resLevels;
		if (levels.Count > 0)
		{
			FutileParams.ResolutionLevel chosen = levels[levels.Count - 1];
			for (int i = 0; i < levels.Count; i++)
			{
				if (length <= levels[i].maxLength)
				{
					chosen = levels[i];
					break;
				}
			}
			newDisplayScale = chosen.displayScale;
			if (_params.shouldLerpToNearestResolutionLevel)
			{
				newDisplayScale *= length / chosen.maxLength;
			}
			newResourceScale = chosen.resourceScale;
			newSuffix = chosen.resourceSuffix;
		}

		Futile.displayScale = newDisplayScale;
		Futile.displayScaleInverse = 1 / newDisplayScale;
		Futile.resourceScale = newResourceScale;
		Futile.resourceScaleInverse = 1 / newResourceScale;
		Futile.resourceSuffix = newSuffix;

		width = pixelWidth * Futile.displayScaleInverse;
		height = pixelHeight * Futile.displayScaleInverse;
		halfWidth = width / 2;
		halfHeight = height / 2;
	}

	// Follows UnityEngine.Screen: a change of size reconfigures and signals.
	internal void Update()
	{
		if (Screen.width != (int)pixelWidth || Screen.height != (int)pixelHeight)
		{
			Configure(Screen.width, Screen.height);
			if (SignalResize != null)
			{
				SignalResize(false);
			}
		}
	}
}
