// The days of the week as flags, so that a peep spawn can name the days it happens on (StationSchedule).
[System.Flags]
public enum DayType
{
	MONDAY = 1,
	TUESDAY = 2,
	WEDNESDAY = 4,
	THURSDAY = 8,
	FRIDAY = 16,
	SATURDAY = 32,
	SUNDAY = 64,

	WEEKDAY = MONDAY | TUESDAY | WEDNESDAY | THURSDAY | FRIDAY,
	WEEKEND = SATURDAY | SUNDAY,
	ANY = WEEKDAY | WEEKEND
}
