using System.Collections.Generic;
using UnityEngine;

// The short stub at each end of a line (or at the loop station of a looping line) that the player drags to extend
// the line. It is a link of its own, outside the line's list of links: one stop is anchored at the line's end
// station, joined to the line's end stop by a connection that trains don't run through; the other stop is the free
// end, the handle, a little way out from the station. The stub carries on straight from the line where the
// station has room for it, and turns away otherwise.
public class Terminator : Link, ITouchable
{
	// The length of the stub, before the line's TerminatorLengthScale.
	private const float HandleLength = 40.0f;

	private float lengthScale;
	private bool isVisible = true;
	private bool isConfiguring;

	public Terminator(Line line, int id, float lengthScale)
		: base(line, line.Type, LinkState.ACTIVE, id, line.City.IsPreview ? Main.Instance.Scene.PreviewLinePartitionId : Main.Instance.Scene.StaticLinePartitionId)
	{
		this.lengthScale = lengthScale;
		sprite.Layer = line.City.CityLayer.TerminatorLayer;
	}

	// The stop at the line's end station.
	public LinkStop AnchoredStop
	{
		get
		{
			if (Start.Station != null)
			{
				return Start;
			}
			if (End.Station != null)
			{
				return End;
			}
			return null;
		}
	}

	// Where the handle the player grabs is: the free end of the stub (still answered once the line has replaced the
	// terminator, as a tip started on it asks when its touch lands).
	public Vector2 HandleCentre
	{
		get
		{
			LinkStop anchoredStop = AnchoredStop;
			return anchoredStop == null ? Start.Position : GetStop(1 - anchoredStop.Index).Position;
		}
	}

	public new bool IsVisible
	{
		get
		{
			return isVisible;
		}
		set
		{
			isVisible = value;
			base.IsVisible = value;
		}
	}

	// The distance from the point to the handle, or -1 where the terminator cannot be touched.
	public float DistanceToPoint(Vector2 point)
	{
		if (!isVisible || State == LinkState.MOTHBALLED || IsPendingMothball || AnchoredStop == null)
		{
			return -1.0f;
		}
		return (point - HandleCentre).magnitude;
	}

	// Lays the stub out again from the line's end stop, which may have turned or changed platform.
	public void Refresh()
	{
		Configure();
		DirtyTracks();
	}

	public override bool Configure()
	{
		// Placing the free end sets its position, which configures the link again.
		if (isConfiguring)
		{
			return true;
		}

		isConfiguring = true;
		Place();
		isConfiguring = false;
		return true;
	}

	public override void Remove(bool tween = true)
	{
		Line.RemoveTerminator(this, tween);
	}

	protected override void GenerateGeo(bool generateTunnels = true)
	{
		base.GenerateGeo(false);
	}

	private void Place()
	{
		LinkStop anchoredStop = AnchoredStop;
		if (anchoredStop == null)
		{
			return;
		}

		LinkStop freeStop = anchoredStop.OtherStop;
		LinkStop lineStop = anchoredStop.ConnectedStop;
		CardinalDirection straightOn = lineStop != null && lineStop.Direction != CardinalDirection.NONE
			? Direction.Opposite(lineStop.Direction)
			: anchoredStop.Direction;
		if (straightOn == CardinalDirection.NONE)
		{
			straightOn = CardinalDirection.NORTH;
		}

		// Straight on if there is a platform free, else turning away a little more each time, never back along the line.
		CardinalDirection direction = straightOn;
		int platform = 0;
		int[] turns = { 0, 1, -1, 2, -2, 3, -3 };
		for (int i = 0; i < turns.Length; ++i)
		{
			CardinalDirection candidate = Direction.Rotate(straightOn, turns[i]);
			List<int> platforms = anchoredStop.Station.GetAvailablePlatforms(anchoredStop, candidate);
			if (platforms.Count > 0)
			{
				direction = candidate;
				platform = platforms[0];
				break;
			}
		}

		anchoredStop.Direction = direction;
		anchoredStop.Platform = platform;
		freeStop.Direction = Direction.Opposite(direction);
		freeStop.Platform = 0;
		freeStop.Position = anchoredStop.PlatformPosition + Direction.ToVector(direction) * HandleLength * lengthScale;
	}

	//
	// ITouchable
	//

	public void HandleTouchBegan(Game game, Vector2 globalPosition)
	{
		if (!game.IsEditModeActive)
		{
			game.LineBuilder.HandleTerminatorTouchBegan(this, Line.City.CityLayer.GlobalToLocal(globalPosition));
		}
	}

	public void HandleTouchMoved(Game game, Vector2 position)
	{
	}

	public void HandleTouchEnded(Game game, Vector2 position)
	{
	}

	public void HandleTouchOver(Game game, Vector2 position)
	{
	}

	public void HandleTouchOut(Game game, Vector2 position)
	{
	}

	public void HandleSingleTap(Game game)
	{
	}

	public void HandleDoubleTap(Game game)
	{
	}

	public bool OnlyTouchOnMove
	{
		get
		{
			return false;
		}
	}
}
