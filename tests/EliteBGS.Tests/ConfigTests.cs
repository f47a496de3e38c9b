/*
 * Saves objectives and global settings through one Config and reads them back through a second
 * one. Before that, each test points the appdata variable at a new temporary folder. xUnit builds
 * a fresh ConfigTests for every fact, so the constructor runs before each test and no two tests
 * share a folder.
 */
using System;
using System.IO;
using EliteBGS.BGS;
using EliteBGS.Util;
using Xunit;

namespace EliteBGS.Tests
{
	public class ConfigTests
	{
		public ConfigTests()
		{
			// Config keeps its files in %appdata%\EliteBGS.
			Environment.SetEnvironmentVariable("appdata", Directory.CreateTempSubdirectory().FullName);
		}

		/// <summary>
		/// The saved objective is enabled and holds a combat zone, but the loaded one comes back
		/// disabled and empty: only system, station, faction and the manual flag are expected to
		/// survive.
		/// </summary>
		[Fact]
		public void ObjectivesAreSavedAndLoadedWithoutTheirEntries()
		{
			var report = new Report();
			report.AddObjective(new Objective { System = "Sol", Station = "Galileo", Faction = "Mother Gaia", ManuallyAdded = true, IsEnabled = true });
			report.Objectives[0].LogEntries.Add(new CombatZone { Amount = 1 });
			new Config().SaveObjectives(report);

			var loaded = new Report();
			new Config().LoadObjectives(loaded);

			var objective = Assert.Single(loaded.Objectives);
			Assert.Equal(("Sol", "Galileo", "Mother Gaia", true), (objective.System, objective.Station, objective.Faction, objective.ManuallyAdded));
			Assert.False(objective.IsEnabled);
			Assert.Empty(objective.LogEntries);
		}

		/// <summary>
		/// No save method is called, so setting each Global property must already write it out for
		/// LoadGlobal on a second Config to see it.
		/// </summary>
		[Fact]
		public void GlobalSettingsAreSavedAsTheyChange()
		{
			var config = new Config();
			config.Global.JournalLocation = "/journal";
			config.Global.UseEDDB = true;
			config.Global.LastUsedDiscordTemplate = new WelvetraDiscordLog().ToString();

			var loaded = new Config();
			loaded.LoadGlobal();

			Assert.Equal("/journal", loaded.Global.JournalLocation);
			Assert.True(loaded.Global.UseEDDB);
			Assert.Equal("Welvetra Log", loaded.Global.LastUsedDiscordTemplate);
		}
	}
}
