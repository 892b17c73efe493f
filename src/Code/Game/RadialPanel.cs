using System.Collections.Generic;
using UnityEngine;

namespace UI
{
	/// <summary>
	/// A radial menu: options on discs of the background colour, set around a point on a circle of the given
	/// radius, neighbours optionAngle degrees apart and the row centred above the point. Show flies them out
	/// from the centre, Hide draws them back in; the options take touches only while the panel is open.
	/// </summary>
	public class RadialPanel : FContainer
	{
		private const float ShowDuration = 0.35f;
		private const float HideDuration = 0.2f;
		private const float ShowStagger = 0.03f; // Seconds between one option flying out and the next.

		private float radius;
		private float optionAngle;
		private CircadianColor backgroundColor;
		private List<Button> options = new List<Button>();
		private List<FContainer> slots = new List<FContainer>();
		private bool isOpen;
		private bool isHiding;

		public RadialPanel(float radius, float optionAngle, CircadianColor backgroundColor)
		{
			this.radius = radius;
			this.optionAngle = optionAngle;
			this.backgroundColor = backgroundColor;
			isVisible = false;
		}

		public Button this[int index]
		{
			get { return options[index]; }
		}

		public int Count
		{
			get { return options.Count; }
		}

		/// <summary>
		/// Whether the panel is shown or showing.
		/// </summary>
		public bool IsOpen
		{
			get { return isOpen; }
		}

		/// <summary>
		/// Whether the options are being drawn back in.
		/// </summary>
		public bool IsHiding
		{
			get { return isHiding; }
		}

		/// <summary>
		/// Adds an option on a disc of the given diameter.
		/// </summary>
		public void AddOption(Button option, float size)
		{
			FInstancedGeoSprite disc = new FInstancedGeoSprite(GeoFactory.Instance.UnitCircleSmall, Main.Instance.Scene.MenuGeoPartitionId, 0, FInstancedGeoShader.Standard);
			disc.scale = size * 0.5f;
			disc.color = backgroundColor;

			FContainer slot = new FContainer();
			slot.AddChild(disc);
			slot.AddChild(option);
			slot.scale = 0;
			AddChild(slot);

			option.IsLocked = !isOpen;
			options.Add(option);
			slots.Add(slot);
		}

		public void Show(float delay)
		{
			isOpen = true;
			isHiding = false;
			isVisible = true;

			for (int i = 0; i < slots.Count; i++)
			{
				Go.killAllTweensWithTarget(slots[i]);
				Vector2 position = OptionPosition(i);
				Go.to(slots[i], ShowDuration, new GoTweenConfig()
					.floatProp("x", position.x)
					.floatProp("y", position.y)
					.floatProp("scale", 1.0f)
					.setEaseType(GoEaseType.BackOut)
					.setDelay(delay + i * ShowStagger));
				options[i].IsLocked = false;
			}
		}

		public void Hide()
		{
			if (!isOpen)
			{
				return;
			}

			isOpen = false;
			isHiding = true;

			for (int i = 0; i < slots.Count; i++)
			{
				options[i].IsLocked = true;
				Go.killAllTweensWithTarget(slots[i]);
				GoTweenConfig config = new GoTweenConfig()
					.floatProp("x", 0.0f)
					.floatProp("y", 0.0f)
					.floatProp("scale", 0.0f)
					.setEaseType(GoEaseType.BackIn);
				if (i == slots.Count - 1)
				{
					config.onComplete(OnHidden);
				}
				Go.to(slots[i], HideDuration, config);
			}

			if (slots.Count == 0)
			{
				OnHidden(null);
			}
		}

		private Vector2 OptionPosition(int index)
		{
			float angle = (90.0f + ((slots.Count - 1) * 0.5f - index) * optionAngle) * Mathf.Deg2Rad;
			return new Vector2(Mathf.Cos(angle), Mathf.Sin(angle)) * radius;
		}

		private void OnHidden(AbstractGoTween tween)
		{
			if (!isOpen)
			{
				isHiding = false;
				isVisible = false;
			}
		}
	}
}
