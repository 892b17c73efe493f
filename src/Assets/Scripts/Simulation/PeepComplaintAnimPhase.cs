// The phase of the impatient peeps' complaint animation, stepped by the audio pulses (City.Pulse).
public enum PeepComplaintAnimPhase
{
	None,
	Shout,
	Jump
}
