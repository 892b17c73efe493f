// The life of a link: DANGLING while the player drags a line end, PENDING while it is drawn but not yet released,
// ACTIVE once built, MOTHBALLED while it is being removed (trains still on it). A flags enum: CONCRETE and LIVE are masks.
[System.Flags]
public enum LinkState
{
	DANGLING = 1,
	PENDING = 2,
	ACTIVE = 4,
	MOTHBALLED = 8,

	// Links that are really laid down, all but the dragged end (a line grows by appending to its pending links).
	CONCRETE = PENDING | ACTIVE | MOTHBALLED,
	// Links in service or about to be (as Line.LiveLinkCount counts them): mothballing any other link releases it.
	LIVE = PENDING | ACTIVE
}
