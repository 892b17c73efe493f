using UnityEngine;

namespace UI
{
	/// <summary>
	/// A small disc with a ring and an asset's icon, set around a selected line button on a custom map to
	/// show which assets the map allows on that line. It grows out of nothing when made active and shrinks
	/// away when made inactive; it only shows, and takes no touches.
	/// </summary>
	public class AssetAllowedButton : CircleButton
	{
		private CircadianColor color;
		private CircadianColor iconColor;
		private FGeoSprite ring;
		private FInstancedGeoSprite icon;

		public AssetAllowedButton(Theme theme, AssetType type, CircadianColor color, CircadianColor iconColor, float radius, float borderWidth)
			: base(theme, null, 1, -1, false, 1, true)
		{
			this.color = color;
			this.iconColor = iconColor;
			IsLocked = true;

			ActiveRadius = radius;
			SelectedRadius = radius;
			OverRadius = radius;
			InactiveRadius = 0;

			// The circle container is scaled by the radius: the ring and icon are drawn for a unit circle.
			FPath path = new FPath(true);
			path.AddCircle(Vector2.zero, 1.0f, 1.0f);
			ring = new FGeoSprite(path.Stroke(new FSolidBrush(borderWidth / radius, -1.0f, -1.0f), FStrokePosition.INNER, true), Main.Instance.Scene.MenuDetailPartitionId, 0);
			circleContainer.AddChild(ring);

			icon = GeoFactory.Instance.GetAssetIcon(type, 1.2f, iconColor.GetColor(theme), Main.Instance.Scene.MenuDetailPartitionId, 1);
			if (icon != null)
			{
				circleContainer.AddChild(icon);
			}

			UpdateRadius();
			HandleThemeChanged(theme);
		}

		public override void HandleThemeChanged(Theme theme)
		{
			base.HandleThemeChanged(theme);
			SetColor(color.GetColor(theme), false);
			ring.color = iconColor.GetColor(theme);
			if (icon != null)
			{
				icon.color = iconColor.GetColor(theme);
			}
		}
	}
}
