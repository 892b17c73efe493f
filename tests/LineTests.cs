using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Lines in a London game, made by the player's mouse through the game's touch path (Game → City.GetTouchableAt →
// Station, Terminator, Line → LineBuilder), as the city screen's Play starts one under Main.
public class LineTests
{
	// Where a point of the city is on the screen, in the player's pixels.
	private static Vector2 OnScreen(Game game, Vector2 local)
	{
		return TestProgram.OnScreen(game.City.CityLayer.StationLayer, local);
	}

	// The mouse pressed at the first point of the city, moved through the others and let go at the last.
	private static void Drag(Game game, params Vector2[] points)
	{
		TestProgram.Drag(System.Array.ConvertAll(points, point => OnScreen(game, point)), 20);
		TestProgram.Run(58);
	}

	// The line's stations in order, as its built links run.
	private static List<StationType> Stations(Line line)
	{
		List<StationType> stations = new List<StationType>();
		Link first = line.FirstActiveLink;
		stations.Add(first.Start.Station.Type);
		for (Link link = first; link != null && link.State == LinkState.ACTIVE; link = link.NextLink)
		{
			stations.Add(link.End.Station.Type);
		}
		return stations;
	}

	// A point halfway along a link's first stretch, away from its stations.
	private static Vector2 Middle(Link link)
	{
		LineSegment segment = link.Footprint.GetLine(0);
		return (segment.Start + segment.End) * 0.5f;
	}

	private const StationType Circle = StationType.CIRCLE;
	private const StationType Triangle = StationType.TRIANGLE;
	private const StationType Square = StationType.SQUARE;

	// London's three first stations: a circle, a triangle and a square.
	private static Game StartLondon(out Station circle, out Station triangle, out Station square)
	{
		Game game = TestProgram.StartLondon();
		circle = game.City.GetStation(0);
		triangle = game.City.GetStation(1);
		square = game.City.GetStation(2);
		return game;
	}

	[Fact]
	public void ALineDraggedThroughThreeStationsJoinsThemInOrder()
	{
		Game game = StartLondon(out Station circle, out Station triangle, out Station square);
		Drag(game, circle.Position, triangle.Position, square.Position);

		Line line = game.City.GetLine(0);
		Assert.Equal(new[] { Circle, Triangle, Square }, Stations(line));
		Assert.Equal(1, line.TrainCount);
		Assert.DoesNotContain("Assertion failed", TestProgram.Log.ToString());
	}

	[Fact]
	public void ATerminatorDraggedToAThirdStationExtendsTheLine()
	{
		Game game = StartLondon(out Station circle, out Station triangle, out Station square);
		Drag(game, circle.Position, triangle.Position);
		Line line = game.City.GetLine(0);

		// The handle at the triangle's end, dragged out east (clear of the triangle) and down to the square.
		Terminator terminator = line.GetTerminator(1);
		Assert.Same(triangle, terminator.AnchoredStop.Station);
		Drag(game, terminator.HandleCentre, new Vector2(220, -60), square.Position);

		Assert.Equal(new[] { Circle, Triangle, Square }, Stations(line));
	}

	[Fact]
	public void ASegmentDraggedOntoAStationTakesItInMidLine()
	{
		Game game = StartLondon(out Station circle, out Station triangle, out Station square);
		Drag(game, circle.Position, triangle.Position);
		Line line = game.City.GetLine(0);

		Drag(game, Middle(line.FirstActiveLink), square.Position);

		Assert.Equal(new[] { Circle, Square, Triangle }, Stations(line));
	}

	[Fact]
	public void ASegmentDraggedOverItsOwnStationTakesThatStationOut()
	{
		Game game = StartLondon(out Station circle, out Station triangle, out Station square);
		Drag(game, circle.Position, triangle.Position, square.Position);
		Line line = game.City.GetLine(0);

		// The triangle-square segment, pulled over the triangle and back: the line runs circle-square.
		Link segment = line.FirstActiveLink.NextLink;
		Drag(game, Middle(segment), triangle.Position, Middle(segment));

		Assert.Equal(new[] { Circle, Square }, Stations(line));
		Assert.False(triangle.IsOnLine(line));
	}

	[Fact]
	public void TheLineButtonsDeleteTakesTheLineAway()
	{
		Game game = StartLondon(out Station circle, out Station triangle, out Station square);
		Drag(game, circle.Position, triangle.Position);
		Line line = game.City.GetLine(0);

		// The line's button opens in the toolbar at the bottom of the screen once the line is built.
		LineButton button = TestProgram.Child<LineButton>(Main.Instance.Scene.OverlayStage, b => b.Line == line);
		TestProgram.Run(180);
		Assert.True(button.IsActive);
		TestProgram.ClickAt(new Vector2(TestProgram.OnScreen(button).x, 4), 30);
		Assert.True(button.IsSelected);
		TestProgram.ClickAt(TestProgram.OnScreen(button.DeleteButton), 30);

		Assert.True(line.IsMothballed);
		TestProgram.Run(600);
		Assert.Equal(0, game.City.LineCount);
	}

	[Fact]
	public void ALineDraggedBackToOneOfItsStationsShowsDuplicateStationAndGoesNoFurther()
	{
		Game game = StartLondon(out Station circle, out Station triangle, out Station square);
		Drag(game, circle.Position, triangle.Position, square.Position, triangle.Position);

		Assert.Contains("Showing error DuplicateStation, station [Station: Type=TRIANGLE", TestProgram.Log.ToString());
		Line line = game.City.GetLine(0);
		Assert.Equal(new[] { Circle, Triangle, Square }, Stations(line));
	}

	[Fact]
	public void ALineOverTheRiverWithNoTunnelLeftShowsNoCrossingAndIsNotBuilt()
	{
		// London's river runs between the circle (west) and the triangle and square (east); the game starts with
		// three tunnels (Crossing), which three lines over the river take.
		Game game = StartLondon(out Station circle, out Station triangle, out Station square);
		Drag(game, circle.Position, triangle.Position);
		Drag(game, circle.Position, square.Position);
		Drag(game, triangle.Position, circle.Position);
		Assert.Equal(3, game.City.LineCount);
		Assert.Equal(0, game.AssetDatabase.GetAvailableAssets(AssetType.Crossing));
		TestProgram.Log.GetStringBuilder().Clear();

		// The first line's handle at the circle, dragged round and over the river to the square.
		Line line = game.City.GetLine(0);
		Terminator terminator = line.GetTerminator(0);
		Assert.Same(circle, terminator.AnchoredStop.Station);
		Drag(game, terminator.HandleCentre, new Vector2(-200, -100), square.Position);

		Assert.Contains("Showing error NoCrossing", TestProgram.Log.ToString());
		Assert.Equal(new[] { Circle, Triangle }, Stations(line));
		Assert.False(square.IsOnLine(line));
	}

	[Fact]
	public void AStationChangeOnlyTriedLeavesTheStopsPlatform()
	{
		// Two lines from the circle to the triangle share their stops' directions: the second's stand on platforms.
		Game game = StartLondon(out Station circle, out Station triangle, out Station square);
		Drag(game, circle.Position, triangle.Position);
		Drag(game, circle.Position, triangle.Position);
		LinkStop end = game.City.GetLine(1).FirstActiveLink.End;
		int platform = end.Platform;
		Assert.NotEqual(0, platform);

		// LineBuilder tries the square this way before it takes it.
		Assert.True(end.PseudoStationSet(square));
		Assert.Same(triangle, end.Station);
		Assert.Equal(platform, end.Platform);
	}
}
