// The life of a railcar: ACTIVE (NORMAL) while in service, the state a new railcar starts in; PENDING while placed
// but not yet running; MOTHBALLED while being taken out of service.
public enum RailcarState
{
	ACTIVE,
	NORMAL = ACTIVE,
	PENDING,
	MOTHBALLED
}
