// The short form of FPath.Stroke that the factories call: Stroke(brush) and Stroke(brush, position),
// an indexed geo with its full alpha fringe, centred on the path unless told otherwise.
public static class FPathExtensions
{
	public static FGeo Stroke(this FPath path, FBrush brush, FStrokePosition position = FStrokePosition.CENTER)
	{
		return path.Stroke(brush, position, true);
	}
}
