// Where a stroke lies relative to its path. A path's normal points to its left, which is the outside
// of the clockwise shapes the game draws: INNER covers [-width, 0] along it, OUTER [0, width],
// CENTER [-width/2, width/2].
public enum FStrokePosition
{
	CENTER,
	INNER,
	OUTER,
}
