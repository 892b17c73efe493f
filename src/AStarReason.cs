// Why a peep's route is searched: to board a train (at a station) or to check whether to switch (on a train).
public enum AStarReason
{
	GO_ON_TRAIN,
	CHECK_SWITCH
}
