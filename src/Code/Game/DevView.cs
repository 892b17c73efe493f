using System.Text;
using UnityEngine;

// The game's developer overlays: each is off until the game turns it on, then draws a column of text
// in the top left of the overlay stage, refreshed every frame.
public abstract class DevView : FContainer
{
	private FLabel label;

	public void StartDebugging()
	{
		if (container != null)
		{
			return;
		}

		Main.Instance.Scene.OverlayStage.AddChild(this);
		ListenForUpdate(HandleUpdate);
	}

	public void StopDebugging()
	{
		RemoveListenForUpdate();
		RemoveFromContainer();
	}

	private void HandleUpdate()
	{
		if (label == null)
		{
			label = new FLabel(FontDatabase.Helvetica24.GetFFont(LocaleDatabase.Instance.CurrentLocale), "", TextDirection.LEFT_TO_RIGHT);
			label.alignment = FLabelAlignment.Left;
			label.SetAnchor(0.0f, 1.0f);
			AddChild(label);
		}

		label.SetPosition(-Futile.screen.halfWidth + 20.0f, Futile.screen.halfHeight - 20.0f);

		StringBuilder text = new StringBuilder();
		Describe(text);
		label.SetText(text.ToString());
	}

	// Writes the overlay's lines.
	protected abstract void Describe(StringBuilder text);
}
