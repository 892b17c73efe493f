using System.IO;
using Xunit;

// The game's data loads through its own loaders from the files shipped in src/Resources.
public class DataTests
{
	[Fact]
	public void TrainsLoadFromTheShippedData()
	{
		TrainDefinition standard = TrainDatabase.Instance["default"];
		Assert.Same(standard, TrainDatabase.Instance.DefaultTrain);
		Assert.Equal(6, standard.Capacity);
		LocomotiveDefinition locomotive = standard.GetLocomotiveDefinition(AssetType.Locomotive);
		Assert.True(locomotive.Speed > 0.0f && locomotive.Acceleration > 0.0f);
		Assert.Equal(6, locomotive.Capacity);
		Assert.Equal(4, standard.GetLocomotiveDefinition(AssetType.Tram).Capacity);

		// The small train has its own locomotive and falls back on the default train's Shinkansen.
		TrainDefinition small = TrainDatabase.Instance["small"];
		Assert.Equal(4, small.GetLocomotiveDefinition(AssetType.Locomotive).Capacity);
		Assert.Same(standard.GetLocomotiveDefinition(AssetType.Shinkansen), small.GetLocomotiveDefinition(AssetType.Shinkansen));
	}

	[Fact]
	public void TutorialScenarioLoadsFromTheShippedData()
	{
		ScenarioDatabase.Instance.Load();
		ScenarioDefinition tutorial = ScenarioDatabase.Instance["tutorial"];
		Assert.Equal(19, tutorial.Events.Count);
		ScenarioEvent spawn = tutorial.Events[4];
		Assert.Equal(ScenarioEventType.SPAWN_STATION, spawn.Type);
		Assert.Equal(StationType.CIRCLE, spawn.StationType);
		Assert.Equal(-120.0f, spawn.Position.x);
		Assert.Equal(ScenarioEventType.TUTORIAL_COMPLETE, tutorial.Events[18].Type);
	}

	[Fact]
	public void EachNamedCityReadsBackWithItsStationsThemeAndTrainAndItsAchievements()
	{
		LocaleDatabase.Instance.Load();
		ThemeDatabase.Instance.Load();
		CityDatabase.Instance.Load();
		foreach (string id in new[] { "menu", "tutorial", "london", "canberra", "faq" })
		{
			CityDefinition city = CityDatabase.Instance[id];
			Assert.True(city.StationCount > 0, id);
			Assert.NotNull(city.Theme);
			Assert.NotNull(city.TrainDefinition);
		}
		// By name: a run of Main before this test (same process) loaded the cities against its own load of the themes.
		Assert.Equal("London", CityDatabase.Instance["london"].Theme.Name);

		// The achievements read after the cities they name.
		AchievementDatabase.Instance.Load();
		Assert.True(AchievementDatabase.Instance.ContainsAchievement("london1"));
		Assert.Equal(AchievementType.Score, AchievementDatabase.Instance["london1"].Type);
		Assert.Equal(300, AchievementDatabase.Instance["london1"].Score);
	}

	[Fact]
	public void AStationLineAndUpgradeReadBackFromTheirStreamWithAllTheyHold()
	{
		// As a built-in city's binary holds its stations and upgrades.
		MemoryStream stream = new MemoryStream();
		BinaryWriter writer = new BinaryWriter(stream);
		StationDefinition.FromJSON((JSON.Dictionary)JSON.LoadFromString(
			"{\"tag\": \"a\", \"type\": \"CIRCLE\", \"interchange\": true, \"invincible\": true}")).ToStream(writer);
		LineDefinition.FromUGC(0, (JSON.Dictionary)JSON.LoadFromString("{\"loop\": true, \"links\": []}"), null, false).ToStream(writer);
		UpgradeDefinition.FromJSON((JSON.Dictionary)JSON.LoadFromString("{\"type\": \"Line\", \"maxWeek\": 3}")).ToStream(writer);

		stream.Position = 0;
		BinaryReader reader = new BinaryReader(stream);
		StationDefinition station = StationDefinition.FromStream(reader);
		Assert.True(station.IsInterchange);
		Assert.True(station.IsInvincible);
		Assert.True(LineDefinition.FromStream(reader).IsLoop);
		Assert.Equal(3, UpgradeDefinition.FromStream(reader).MaxWeek);
	}
}
