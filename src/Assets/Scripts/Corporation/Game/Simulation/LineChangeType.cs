// What happened to a line, for the line audio events (Line.ScheduleAudioEvent).
public enum LineChangeType
{
	None,
	Created,
	StationAdded,
	StationRemoved,
	Edited,
	Completed,
	FailedEdit,
	Mothballed,
	Released
}
