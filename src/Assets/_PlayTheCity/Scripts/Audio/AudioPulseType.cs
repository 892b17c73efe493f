// The two audio pulses: the master pulse (one per game hour) and the faster peep pulse.
public enum AudioPulseType
{
	Master,
	Peep
}
