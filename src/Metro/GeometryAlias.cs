// Most callers name the geometry helpers plain Geometry (Link.cs, FSolidBrush.cs, TipSystem.cs, ...), some
// Metro.Geometry (Station.cs): this global name gives the same static members and nested types.
public class Geometry : Metro.Geometry
{
	private Geometry()
	{
	}
}
