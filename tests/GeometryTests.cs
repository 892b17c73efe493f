using UnityEngine;
using Xunit;

// FPath and FGeo: a path's fill covers its inside, and a stroke lies inside, outside or across the path as asked.
public class GeometryTests
{
	// A clockwise square, 2 across, as the game draws its stations.
	private static FPath Square()
	{
		FPath path = new FPath(4, true);
		path.SetPoint(0, new Vector2(-1, -1));
		path.SetPoint(1, new Vector2(-1, 1));
		path.SetPoint(2, new Vector2(1, 1));
		path.SetPoint(3, new Vector2(1, -1));
		return path;
	}

	private static float Area(FGeo geo)
	{
		float area = 0;
		for (int i = 0; i < geo.indices.Length; i += 3)
		{
			Vector2 a = geo.vertices[geo.indices[i]];
			Vector2 b = geo.vertices[geo.indices[i + 1]];
			Vector2 c = geo.vertices[geo.indices[i + 2]];
			area += Mathf.Abs((b.x - a.x) * (c.y - a.y) - (b.y - a.y) * (c.x - a.x)) * 0.5f;
		}
		return area;
	}

	[Theory]
	[InlineData(FFillType.TriangleFan)]
	[InlineData(FFillType.TriangleFanMidpoint)]
	[InlineData(FFillType.Concave)]
	public void AFillCoversTheInsideOfThePath(FFillType type)
	{
		FGeo geo = Square().Fill(type, null, false);
		geo.Build();

		Assert.Equal(0, geo.indices.Length % 3);
		Assert.Equal(4.0f, Area(geo), 3);
		Assert.Equal(new Rect(-1, -1, 2, 2), geo.rect);
	}

	[Fact]
	public void AConcaveFillLeavesTheNotchOut()
	{
		FPath path = new FPath(true);
		path.AddPoint(new Vector2(0, 0));
		path.AddPoint(new Vector2(0, 2));
		path.AddPoint(new Vector2(1, 1));
		path.AddPoint(new Vector2(2, 2));
		path.AddPoint(new Vector2(2, 0));

		FGeo geo = path.Fill(FFillType.Concave, null, false);
		geo.Build();

		Assert.Equal(3.0f, Area(geo), 3);
	}

	[Theory]
	[InlineData(FStrokePosition.INNER, 0.6f, 1.0f)]
	[InlineData(FStrokePosition.OUTER, 1.0f, 1.4f)]
	[InlineData(FStrokePosition.CENTER, 0.8f, 1.2f)]
	public void AStrokeOfASquareIsABandWhereItsPositionPutsIt(FStrokePosition position, float inner, float outer)
	{
		FGeo geo = Square().Stroke(new FSolidBrush(0.4f), position, true);
		geo.Build();

		// Every corner of the band is on its inner or its outer square.
		foreach (Vector2 v in geo.vertices)
		{
			float extent = Mathf.Max(Mathf.Abs(v.x), Mathf.Abs(v.y));
			Assert.True(Mathf.Abs(extent - inner) < 1e-4f || Mathf.Abs(extent - outer) < 1e-4f, v.ToString());
		}
		// Two triangles per side, covering the ring between the two squares.
		Assert.Equal(8 * 3, geo.indices.Length);
		Assert.Equal(4 * outer * outer - 4 * inner * inner, Area(geo), 3);
	}
}
