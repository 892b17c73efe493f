using System.Linq;
using Xunit;

// A city's areas, where its planner spawns the stations: where they may stand, and which stations each spawns by day.
public class CityTests
{
	[Fact]
	public void StationsSpawnInThePlayableAreaOutOfTheClocksCorner()
	{
		Game game = GameFlowTests.StartLondonFast();
		GameFlowTests.RunUntil(() => game.City.Clock.Day >= 4, 4000);

		City city = game.City;
		Station[] spawned = Enumerable.Range(0, city.StationCount).Select(city.GetStation).Where(station => station.IsActive).ToArray();
		Assert.True(spawned.Length > 5, spawned.Length + " stations");
		foreach (Station station in spawned)
		{
			float spawnTime = station.ActiveHour * 0.8333333f;
			Assert.True(city.GetPlayableArea(spawnTime).Contains(station.Position), station.Position + " at hour " + station.ActiveHour);
			Assert.False(city.GetClockArea(spawnTime).Contains(station.Position), station.Position + " at hour " + station.ActiveHour);
		}
	}

	[Fact]
	public void AnAreasSpawnRulesGiveItsWeightsAndStationTypesByDay()
	{
		CityAreaDefinition definition = CityAreaDefinition.FromUGC((JSON.Dictionary)JSON.LoadFromString(
			"{\"points\": [[-300, -200], [300, -200], [300, 200], [-300, 200]], \"spawns\": [" +
			"{\"type\": \"CIRCLE\", \"weight\": 2, \"maximum\": 1}, {\"type\": \"TRIANGLE\", \"activeDay\": 3}]}"));
		CityArea area = new CityArea(definition, 100.0f);

		Assert.Equal(2.0f, area.StationSpawnWeight(StationType.CIRCLE, 1));
		Assert.True(area.CanSpawnStationOfType(StationType.CIRCLE, 1));
		Assert.Equal(0.0f, area.StationSpawnWeight(StationType.TRIANGLE, 1));
		Assert.False(area.CanSpawnStationOfType(StationType.TRIANGLE, 1));
		Assert.False(area.NeverSpawnStationsOfType(StationType.TRIANGLE, 1));
		Assert.Equal(1.0f, area.StationSpawnWeight(StationType.TRIANGLE, 3));
		Assert.True(area.CanSpawnStationOfType(StationType.TRIANGLE, 3));
		Assert.Equal(0.0f, area.StationSpawnWeight(StationType.SQUARE, 3));
		Assert.False(area.CanSpawnStationOfType(StationType.SQUARE, 3));
		Assert.True(area.NeverSpawnStationsOfType(StationType.SQUARE, 1));

		// Once a circle has spawned in it, its maximum is reached.
		Game game = TestProgram.StartLondon();
		Assert.True(area.FilterPositions(game.City, false, game.City.Clock.Time, true) > 0);
		Assert.NotNull(area.CreateStation(game.City, StationType.CIRCLE, 1, false));
		Assert.False(area.CanSpawnStationOfType(StationType.CIRCLE, 3));
		Assert.True(area.NeverSpawnStationsOfType(StationType.CIRCLE, 3));
		Assert.True(area.CanSpawnStationOfType(StationType.TRIANGLE, 3));
	}
}
