// Stand-in for Futile's touch system (outside code, the game's modified fork): FTouch, the touchable
// interfaces and FTouchManager. Each frame the manager turns UnityEngine.Input's mouse into one touch
// (finger 0) and hands it to the registered targets the way their own code expects:
// - single and smart touchables, highest touchPriority first, are offered a beginning touch until one
//   returns true; that one captures the touch and gets its Moved/Ended (or Canceled when it leaves);
// - multi touchables get every frame's touches.
using System.Collections.Generic;
using UnityEngine;

public class FTouch
{
	public int fingerId;
	public Vector2 position;
	public TouchPhase phase;
	// Force touch (pressure) is not available with a mouse.
	public bool IsForceful;
}

public interface FCapturedTouchableInterface
{
	int touchPriority { get; }
}

public interface FSingleTouchableInterface : FCapturedTouchableInterface
{
	bool HandleSingleTouchBegan(FTouch touch);
	void HandleSingleTouchMoved(FTouch touch);
	void HandleSingleTouchEnded(FTouch touch);
	void HandleSingleTouchCanceled(FTouch touch);
}

public interface FSmartTouchableInterface : FCapturedTouchableInterface
{
	bool HandleSmartTouchBegan(int touchIndex, FTouch touch);
	void HandleSmartTouchMoved(int touchIndex, FTouch touch);
	void HandleSmartTouchEnded(int touchIndex, FTouch touch);
	void HandleSmartTouchCanceled(int touchIndex, FTouch touch);
}

public interface FMultiTouchableInterface
{
	void HandleMultiTouch(FTouch[] touches);
}

public class FTouchManager
{
	private List<FCapturedTouchableInterface> _touchables = new List<FCapturedTouchableInterface>();
	private List<FMultiTouchableInterface> _multiTouchables = new List<FMultiTouchableInterface>();

	// The target that owns the mouse touch since it began, if any.
	private FCapturedTouchableInterface _captured;
	private Vector2 _previousMousePosition;

	public void AddSingleTouchTarget(FSingleTouchableInterface touchable)
	{
		AddTouchable(touchable);
	}

	public void RemoveSingleTouchTarget(FSingleTouchableInterface touchable)
	{
		RemoveTouchable(touchable);
	}

	public void AddSmartTouchTarget(FSmartTouchableInterface touchable)
	{
		AddTouchable(touchable);
	}

	public void RemoveSmartTouchTarget(FSmartTouchableInterface touchable)
	{
		RemoveTouchable(touchable);
	}

	public void AddMultiTouchTarget(FMultiTouchableInterface touchable)
	{
		if (touchable != null && !_multiTouchables.Contains(touchable))
		{
			_multiTouchables.Add(touchable);
		}
	}

	public void RemoveMultiTouchTarget(FMultiTouchableInterface touchable)
	{
		_multiTouchables.Remove(touchable);
	}

	// Hands the touch currently captured by oldTouchable to newTouchable.
	public void ReplaceCapturedTouchable(FCapturedTouchableInterface oldTouchable, FCapturedTouchableInterface newTouchable)
	{
		if (_captured == oldTouchable)
		{
			_captured = newTouchable;
		}
	}

	// Screen pixels (from the bottom left) to Futile's global coordinates.
	public Vector2 MouseToFutile(Vector3 mousePosition)
	{
		FScreen screen = Futile.screen;
		return new Vector2(
			(mousePosition.x - screen.originX * screen.pixelWidth) * Futile.displayScaleInverse,
			(mousePosition.y - screen.originY * screen.pixelHeight) * Futile.displayScaleInverse);
	}

	private void AddTouchable(FCapturedTouchableInterface touchable)
	{
		if (touchable != null && !_touchables.Contains(touchable))
		{
			_touchables.Add(touchable);
		}
	}

	private void RemoveTouchable(FCapturedTouchableInterface touchable)
	{
		_touchables.Remove(touchable);
		if (_captured == touchable)
		{
			_captured = null;
		}
	}

	// Called by Futile every frame.
	internal void Update()
	{
		Vector2 mousePosition = Input.mousePosition;
		List<FTouch> frameTouches = new List<FTouch>();
		if (Input.GetMouseButtonDown(0))
		{
			frameTouches.Add(NewTouch(mousePosition, TouchPhase.Began));
		}
		if (Input.GetMouseButtonUp(0))
		{
			frameTouches.Add(NewTouch(mousePosition, TouchPhase.Ended));
		}
		else if (frameTouches.Count == 0 && Input.GetMouseButton(0))
		{
			frameTouches.Add(NewTouch(mousePosition, mousePosition != _previousMousePosition ? TouchPhase.Moved : TouchPhase.Stationary));
		}
		_previousMousePosition = mousePosition;

		for (int t = 0; t < frameTouches.Count; t++)
		{
			Dispatch(frameTouches[t]);
		}
	}

	private void Dispatch(FTouch touch)
	{
		if (touch.phase == TouchPhase.Began)
		{
			Began(touch);
		}
		else if (_captured != null)
		{
			FCapturedTouchableInterface captured = _captured;
			if (touch.phase == TouchPhase.Ended)
			{
				_captured = null;
			}
			Forward(captured, touch);
		}

		FTouch[] touches = new FTouch[] { touch };
		List<FMultiTouchableInterface> multiTouchables = new List<FMultiTouchableInterface>(_multiTouchables);
		for (int i = 0; i < multiTouchables.Count; i++)
		{
			if (_multiTouchables.Contains(multiTouchables[i]))
			{
				multiTouchables[i].HandleMultiTouch(touches);
			}
		}
	}

	private FTouch NewTouch(Vector2 mousePosition, TouchPhase phase)
	{
		FTouch touch = new FTouch();
		touch.fingerId = 0;
		touch.position = MouseToFutile(mousePosition);
		touch.phase = phase;
		return touch;
	}

	private void Began(FTouch touch)
	{
		if (_captured != null)
		{
			// A touch that never ended (the button went up unseen): cancel it first.
			FCapturedTouchableInterface old = _captured;
			_captured = null;
			Cancel(old, touch);
		}

		// Highest priority first; equal priorities keep the order they were added in.
		Futile.AssignDepths();
		List<FCapturedTouchableInterface> ordered = new List<FCapturedTouchableInterface>(_touchables);
		List<int> keys = new List<int>();
		for (int i = 0; i < ordered.Count; i++)
		{
			keys.Add(i);
		}
		keys.Sort((p, q) =>
		{
			int byPriority = ordered[q].touchPriority.CompareTo(ordered[p].touchPriority);
			return byPriority != 0 ? byPriority : p.CompareTo(q);
		});

		for (int k = 0; k < keys.Count; k++)
		{
			FCapturedTouchableInterface touchable = ordered[keys[k]];
			if (!_touchables.Contains(touchable))
			{
				continue;
			}
			bool took;
			FSmartTouchableInterface smart = touchable as FSmartTouchableInterface;
			if (smart != null)
			{
				took = smart.HandleSmartTouchBegan(0, touch);
			}
			else
			{
				took = ((FSingleTouchableInterface)touchable).HandleSingleTouchBegan(touch);
			}
			if (took)
			{
				_captured = touchable;
				return;
			}
		}
	}

	private void Forward(FCapturedTouchableInterface touchable, FTouch touch)
	{
		FSmartTouchableInterface smart = touchable as FSmartTouchableInterface;
		FSingleTouchableInterface single = touchable as FSingleTouchableInterface;
		if (touch.phase == TouchPhase.Ended)
		{
			if (smart != null)
			{
				smart.HandleSmartTouchEnded(0, touch);
			}
			else if (single != null)
			{
				single.HandleSingleTouchEnded(touch);
			}
		}
		else
		{
			if (smart != null)
			{
				smart.HandleSmartTouchMoved(0, touch);
			}
			else if (single != null)
			{
				single.HandleSingleTouchMoved(touch);
			}
		}
	}

	private void Cancel(FCapturedTouchableInterface touchable, FTouch touch)
	{
		FSmartTouchableInterface smart = touchable as FSmartTouchableInterface;
		FSingleTouchableInterface single = touchable as FSingleTouchableInterface;
		if (smart != null)
		{
			smart.HandleSmartTouchCanceled(0, touch);
		}
		else if (single != null)
		{
			single.HandleSingleTouchCanceled(touch);
		}
	}
}
