using UnityEngine;

namespace UI
{
	/// <summary>
	/// A line button's delete button: a disc with a cross that grows out of nothing while the line is
	/// selected. On desktop it sits beside the line button's circle; on mobile it lies under the circle,
	/// within the line button's cell (touchHitbox, in the line button's coordinates, which are its own
	/// there), and is uncovered by sliding the circle aside. A drag that starts on it, across it
	/// (horizontally, or vertically for a vertical button), is handed back to the line button through
	/// SignalDrag, with the point where the touch began.
	/// </summary>
	public class DeleteButton : CircleButton
	{
		public delegate void SignalDragDelegate(DeleteButton button, Vector2 dragOrigin, FTouch touch);
		public event SignalDragDelegate SignalDrag;

		private const float DragThreshold = 10.0f; // How far a touch moves across the button before it becomes a drag.

		private FInstancedGeoSprite cross;
		private Rect touchHitbox;
		private bool isVertical;
		private bool isClippedToCell;
		private bool isTouching;
		private Vector2 dragOrigin;

		public DeleteButton(Game game, ButtonContext context, float radius, float overRadius, Rect touchHitbox, bool isVertical)
			: base(game.City.Theme, context, 1, -1, Main.IsMobile, 1, true)
		{
			this.touchHitbox = touchHitbox;
			this.isVertical = isVertical;
			isClippedToCell = !isVertical;

			ActiveRadius = radius;
			SelectedRadius = radius;
			OverRadius = overRadius;
			InactiveRadius = 0;

			cross = GeoFactory.Instance.GetCross(1.0f, Constants.WHITE.GetColor(theme), Main.Instance.Scene.MenuDetailPartitionId, 1);
			circleContainer.AddChild(cross);

			UpdateRadius();
			Hitbox = new Rect(-Radius, -Radius, Radius * 2, Radius * 2);
			HandleThemeChanged(theme);
		}

		public override void HandleThemeChanged(Theme theme)
		{
			base.HandleThemeChanged(theme);
			SetColor(Constants.BLACK.GetColor(theme), false);
			cross.color = Constants.WHITE.GetColor(theme);
		}

		public override bool HandleSingleTouchBegan(FTouch touch)
		{
			isTouching = base.HandleSingleTouchBegan(touch);
			if (isTouching)
			{
				dragOrigin = touch.position;
			}
			return isTouching;
		}

		public override void HandleSingleTouchMoved(FTouch touch)
		{
			if (isTouching && SignalDrag != null)
			{
				Vector2 delta = touch.position - dragOrigin;
				if (Mathf.Abs(isVertical ? delta.y : delta.x) > DragThreshold)
				{
					// The line button takes the touch from here: no release of this button follows.
					isTouching = false;
					IsPressed = false;
					SignalDrag(this, dragOrigin, touch);
					return;
				}
			}
			base.HandleSingleTouchMoved(touch);
		}

		public override void HandleSingleTouchEnded(FTouch touch)
		{
			isTouching = false;
			base.HandleSingleTouchEnded(touch);
		}

		public override void HandleSingleTouchCanceled(FTouch touch)
		{
			isTouching = false;
			base.HandleSingleTouchCanceled(touch);
		}

		protected override Rect AdjustHitboxForTolerance(Rect hitbox)
		{
			Rect adjusted = base.AdjustHitboxForTolerance(hitbox);
			if (isClippedToCell)
			{
				// Keep within the line button's cell so as not to take its neighbours' touches.
				adjusted = Rect.MinMaxRect(
					Mathf.Max(adjusted.xMin, touchHitbox.xMin), Mathf.Max(adjusted.yMin, touchHitbox.yMin),
					Mathf.Min(adjusted.xMax, touchHitbox.xMax), Mathf.Min(adjusted.yMax, touchHitbox.yMax));
			}
			return adjusted;
		}
	}
}
