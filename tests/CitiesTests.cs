using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// Makes the built-in cities: each source cities/<id>.json becomes src/Resources/Cities/<id>.bytes through
// CityDefinition.Build (FromUGC, then the writer), and reads back through CityDefinition.Load. It runs only when
// MAKE_CITIES names the repository root:
//     MAKE_CITIES=$PWD dotnet test tests/Tests.csproj --filter CitiesTests.MakeCities
// It reaches CityDefinition and ThemeDatabase by name so that this file builds while they are not in the build yet.
public class CitiesTests
{
	[Fact]
	public void MakeCities()
	{
		string root = Environment.GetEnvironmentVariable("MAKE_CITIES");
		if (root == null)
		{
			return;
		}
		Assembly game = typeof(LocaleDatabase).Assembly;
		Type cityDefinition = game.GetType("CityDefinition", true);
		Type themeDatabase = game.GetType("ThemeDatabase", true);
		string dataPath = Host.DataPath;
		Host.DataPath = Path.Combine(root, "src");
		try
		{
			LocaleDatabase.Instance.Load();
			object themes = themeDatabase.GetProperty("Instance").GetValue(null);
			themeDatabase.GetMethod("Load").Invoke(themes, null);
			foreach (string source in Directory.GetFiles(Path.Combine(root, "cities"), "*.json"))
			{
				object made = cityDefinition.GetMethod("Build").Invoke(null, new object[] { source });
				string id = (string)cityDefinition.GetProperty("Id").GetValue(made);
				object read = cityDefinition.GetMethod("Load").Invoke(null, new object[] { id, false });
				Assert.NotNull(read);
				foreach (string member in new[] { "StationCount", "Theme", "TrainDefinition", "CityAreaCount" })
				{
					Assert.Equal(cityDefinition.GetProperty(member).GetValue(made), cityDefinition.GetProperty(member).GetValue(read));
				}
			}
		}
		finally
		{
			Host.DataPath = dataPath;
		}
	}
}
