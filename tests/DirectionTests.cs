using UnityEngine;
using Xunit;

// Direction.cs: the compass rules that lines and tips lay out by.
public class DirectionTests
{
	[Fact]
	public void FromVectorSnapsToTheNearestOfEightDirections()
	{
		Assert.Equal(CardinalDirection.NORTH, Direction.FromVector(new Vector2(0.1f, 1.0f)));
		Assert.Equal(CardinalDirection.NORTHEAST, Direction.FromVector(new Vector2(1.0f, 0.9f)));
		Assert.Equal(CardinalDirection.SOUTHWEST, Direction.FromVector(new Vector2(-1.0f, -1.1f)));
		Assert.Equal(CardinalDirection.EAST, Direction.FromVector(new Vector2(3.0f, -0.2f)));
	}

	[Fact]
	public void TurningWrapsAroundTheCompass()
	{
		Assert.Equal(CardinalDirection.SOUTHEAST, Direction.Opposite(CardinalDirection.NORTHWEST));
		Assert.Equal(CardinalDirection.NONE, Direction.Opposite(CardinalDirection.NONE));
		Assert.Equal(CardinalDirection.NORTHWEST, Direction.Rotate(CardinalDirection.NORTH, -1));
		Assert.Equal(2, Direction.Difference(CardinalDirection.NORTHWEST, CardinalDirection.NORTHEAST));
		Assert.Equal(CardinalDirection.NORTH, Direction.Average(CardinalDirection.NORTHWEST, CardinalDirection.NORTHEAST));
		Assert.Equal(90.0f, Direction.ToDegrees(CardinalDirection.SOUTH));
		// Off a surface facing west, a direction east bounces back.
		Assert.Equal(CardinalDirection.WEST, Direction.Reflect(CardinalDirection.EAST, CardinalDirection.WEST));
	}
}
