using UnityEngine;
using Xunit;

// FScaleHelpers.cs (FContainerExtensions): a node sent off by a GoKit tween, as the frames run.
public class GoKitTests
{
	[Fact]
	public void TranslateOffMovesTheNodeToItsEndAndRemovesIt()
	{
		FContainer parent = new FContainer();
		FContainer node = new FContainer();
		parent.AddChild(node);

		node.TranslateOff(new Vector2(120.0f, -40.0f), 0.5f, true);
		Host.Frame(0.2f);
		Assert.NotEqual(120.0f, node.x);
		Assert.Same(parent, node.container);

		for (int i = 0; i < 20; i++)
		{
			Host.Frame(1.0f / 30.0f);
		}
		Assert.Equal(120.0f, node.x);
		Assert.Equal(-40.0f, node.y);
		Assert.Null(node.container);
	}
}
