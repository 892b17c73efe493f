// The brush a path is stroked with (FPath.Stroke): it turns the path's edges into triangles
// on one side of the path, the other or across it (FStrokePosition).
// FSolidBrush and FDashedBorderBrush implement Stroke without `override`, so the base is an interface.
public interface FBrush
{
	FGeo Stroke(FPath path, FStrokePosition position, FStrokeAlphaFringeGeneration alphaFringeGeneration, bool indexGeo, float previouslyStrokedLength = 0);
}
