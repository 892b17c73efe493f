using UnityEngine;
using Xunit;

// The touch dispatch: the player's mouse, turned into touches by Futile, reaches one of the game's touchables (a UI.ScrollPanel).
public class FutileTests
{
	[Fact]
	public void AMouseDragScrollsAScrollPanelOnStage()
	{
		// The program runs beneath (the tests share it) and sees the mouse too: on Home, where a drag moves nothing of it.
		TestProgram.AtHome();
		Assert.NotNull(Futile.instance); // Unity's scene holds Futile; the stand-in makes it on first use
		FStage stage = new FStage("test");
		Futile.AddStage(stage);
		UI.ScrollPanel panel = new UI.ScrollPanel(new Vector2(0.0f, 0.0f), new Vector2(200.0f, 0.0f));
		panel.SetTouchCoordinates(new Vector2(0.0f, 0.0f), new Vector2(-200.0f, 0.0f));
		stage.AddChild(panel);
		bool started = false;
		Vector2 last = Vector2.zero;
		panel.SignalScrollStart += () => started = true;
		panel.SignalPosition += (position, percentage, overThreshold) => last = position;

		Host.SetMouse(512.0f, 384.0f, true);
		Host.Frame(1.0f / 60.0f);
		Assert.True(panel.IsPressed);
		Host.SetMouse(462.0f, 384.0f, null);
		Host.Frame(1.0f / 60.0f);
		Host.SetMouse(462.0f, 384.0f, false);
		Host.Frame(1.0f / 60.0f);

		Assert.True(started);
		Assert.False(panel.IsPressed);
		Assert.True(last.x > 0.0f);
		// Off the stage, so that the panel takes no more touches from the program's player.
		panel.RemoveFromContainer();
	}
}
