// The life of a railcar: PENDING while placed but not yet running, ACTIVE (NORMAL) while in service, MOTHBALLED while
// being taken out of service.
public enum RailcarState
{
	PENDING,
	ACTIVE,
	NORMAL = ACTIVE,
	MOTHBALLED
}
