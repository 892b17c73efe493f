using UnityEngine;

/// <summary>
/// The warning on a station that is overcrowded or has waited too long unconnected. While it is active it pulses on
/// the music: the station reserves a pulse (ReservePulse) and plays it at the pulse's time (Pulse). A pulse is a ring
/// spreading from the station and fading, while the station swells and shrinks back (StationScale). Off screen, the
/// ring spreads further the further away the station is, so that it reaches the view.
/// </summary>
public class StationWarning
{
	private const float PULSE_DURATION = 0.8f;
	private const float PULSE_SWELL_DURATION = 0.2f;
	private const float PULSE_STATION_SCALE = 1.25f;
	private const float PULSE_RING_SCALE = 6f;
	private const int PULSE_RING_ALPHA = 200;

	private Station station;
	private FInstancedGeoSprite ring;
	private GoTweenFlow pulseTween;
	private bool isActive;
	private bool isPulseReserved;
	private bool isOffScreen;
	private float distanceScale = 1f;
	private float stationScale = 1f;

	public StationWarning(Station station)
	{
		this.station = station;
	}

	public void Release()
	{
		StopPulse();
		if (ring != null)
		{
			ring.RemoveFromContainer();
			ring = null;
		}
		station = null;
	}

	public bool IsActive
	{
		get
		{
			return isActive;
		}
		set
		{
			isActive = value;
			if (!isActive)
			{
				isPulseReserved = false;
			}
		}
	}

	public bool IsOffScreen
	{
		get { return isOffScreen; }
		set { isOffScreen = value; }
	}

	/// <summary>
	/// How far the station is from the view, which an off-screen pulse spreads across.
	/// </summary>
	public void SetDistanceScale(float scale)
	{
		distanceScale = scale;
	}

	/// <summary>
	/// The scale the station's geometry takes from the warning (1 between pulses).
	/// </summary>
	public float StationScale
	{
		get { return stationScale; }
		set { stationScale = value; }
	}

	public bool CanPulse
	{
		get { return isActive && !isPulseReserved && pulseTween == null; }
	}

	/// <summary>
	/// Reserves the next pulse, if the warning can pulse.
	/// </summary>
	public bool ReservePulse()
	{
		if (!CanPulse)
		{
			return false;
		}
		isPulseReserved = true;
		return true;
	}

	public void Pulse()
	{
		isPulseReserved = false;
		if (!isActive || station == null)
		{
			return;
		}

		StopPulse();

		if (ring == null)
		{
			ring = new FInstancedGeoSprite(GeoFactory.Instance.UnitCircle, Main.Instance.Scene.StationWarningPartitionId, 0, FInstancedGeoShader.Standard);
			ring.color = RingColor(station.Theme);
		}
		float defaultScale = (1.0f / station.City.CityLayer.scale) * 36f * 0.5f;
		float ringScale = PULSE_RING_SCALE * defaultScale;
		if (isOffScreen)
		{
			ringScale = Mathf.Max(ringScale, distanceScale);
		}
		ring.SetPosition(station.Position);
		ring.scale = defaultScale;
		ring.alpha = PULSE_RING_ALPHA;
		station.City.CityLayer.StationWarningLayer.AddChild(ring);

		GoTweenFlow flow = new GoTweenFlow();
		flow.insert(0f, new GoTween(ring, PULSE_DURATION, new GoTweenConfig()
			.floatProp("scale", ringScale)
			.setEaseType(GoEaseType.ExpoOut)));
		flow.insert(0f, new GoTween(ring, PULSE_DURATION, new GoTweenConfig()
			.intProp("alpha", 0)
			.setEaseType(GoEaseType.CubicOut)));
		flow.insert(0f, new GoTween(this, PULSE_SWELL_DURATION, new GoTweenConfig()
			.floatProp("StationScale", PULSE_STATION_SCALE)
			.setEaseType(GoEaseType.CubicOut)));
		flow.insert(PULSE_SWELL_DURATION, new GoTween(this, PULSE_DURATION - PULSE_SWELL_DURATION, new GoTweenConfig()
			.floatProp("StationScale", 1f)
			.setEaseType(GoEaseType.CubicIn)));
		flow.setOnCompleteHandler(OnPulseComplete);
		flow.play();
		pulseTween = flow;
	}

	public void HandleThemeChanged(Theme theme)
	{
		if (ring != null)
		{
			ring.color = RingColor(theme);
		}
	}

	private void OnPulseComplete(AbstractGoTween tween)
	{
		pulseTween = null;
		stationScale = 1f;
		if (ring != null)
		{
			ring.RemoveFromContainer();
		}
	}

	private void StopPulse()
	{
		if (pulseTween != null)
		{
			pulseTween.destroy();
			pulseTween = null;
		}
		stationScale = 1f;
	}

	private static Color32 RingColor(Theme theme)
	{
		return UI.Constants.DARK_GREY.GetColor(theme);
	}
}
