// How FPath.Fill triangulates the inside of a path.
public enum FFillType
{
	// Ear clipping (Geometry.TriangulateConcavePath): any simple polygon.
	Concave,
	// One triangle per edge to the centre of the path's bounds: convex or star-shaped paths.
	TriangleFanMidpoint,
	// A fan from the first point: convex paths.
	TriangleFan,
	// The path's first half and second half are the two rails of a strip (a band).
	HalfColumn,
}
