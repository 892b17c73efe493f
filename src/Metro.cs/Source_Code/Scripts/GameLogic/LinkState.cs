// The life of a link: DANGLING while the player drags a line end, PENDING while it is drawn but not yet released,
// ACTIVE once built, MOTHBALLED while it is being removed (trains still on it). A flags enum: CONCRETE and LIVE are masks.
[System.Flags]
public enum LinkState
{
	DANGLING = 1,
	PENDING = 2,
	ACTIVE = 4,
	MOTHBALLED = 8,

	// Links that are really laid down (trains may run on them).
	CONCRETE = ACTIVE | MOTHBALLED,
	// Links the player is still making.
	LIVE = DANGLING | PENDING
}
