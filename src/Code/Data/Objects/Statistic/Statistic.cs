// The daily statistics, in the order GameStatistics defines them (its index into the history).
public enum Statistic
{
	TRIPS,
	TOTAL_TRIPS,
	IMPATIENT_PASSENGERS,
	TOTAL_PASSENGERS,
	TOTAL_STATIONS,
	TRACK_LENGTH,
	AVERAGE_TRIP_DISTANCE,
	AVERAGE_WAITING_TIME,
	AVERAGE_NUM_TRANSFERS,
	TOTAL_CAPACITY,
	USED_CAPACITY,
	NONE = -1
}
