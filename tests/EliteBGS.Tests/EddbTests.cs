/*
 * Tests the EDDB API against a local folder named by EDDB_ARCHIVE as a file URI. One test
 * downloads into an empty cache and expects both events. Another downloads from an empty folder
 * and expects no systems event. The last copies the files straight into a cache and reads
 * suggestions with no download.
 */
using System;
using System.IO;
using System.Threading;
using EliteBGS.EDDB;
using Xunit;

namespace EliteBGS.Tests
{
	public class EddbTests
	{
		// stubs/eddb, the stand-in archive, copied beside the tests.
		private static readonly string archive = Path.Combine(AppContext.BaseDirectory, "eddb");

		[Fact]
		public void DownloadFillsTheCacheForTheSuggestions()
		{
			Environment.SetEnvironmentVariable("EDDB_ARCHIVE", new Uri(archive).AbsoluteUri);
			var api = new API(Directory.CreateTempSubdirectory().FullName);
			// The events are awaited with timeouts, so they may arrive after Download returns; the
			// && waits for the second event only if the first came.
			var systems = new ManualResetEventSlim();
			var finished = new ManualResetEventSlim();
			api.SystemsAvailable += systems.Set;
			api.DatabaseUpdateFinished += finished.Set;

			api.Download(true);

			Assert.True(systems.Wait(TimeSpan.FromSeconds(30)) && finished.Wait(TimeSpan.FromSeconds(30)));
			Assert.True(api.HaveStationsFileShort);
			var populated = api.MakePopulatedSystems();
			// Lowercase sol finds both capitalised systems, and LI finds Galileo mid-word, so
			// matching ignores case and is not by prefix.
			Assert.Equal(new[] { "Sol", "Solati" }, populated.SystemNamesByFilter("sol"));
			Assert.Equal(new[] { "Abraham Lincoln", "Galileo" }, api.MakeStations().StationNamesBySystemId(populated.ToId("SOL"), "LI"));
		}

		[Fact]
		public void FailedDownloadAnnouncesNothing()
		{
			Environment.SetEnvironmentVariable("EDDB_ARCHIVE", new Uri(Directory.CreateTempSubdirectory().FullName).AbsoluteUri);
			var api = new API(Directory.CreateTempSubdirectory().FullName);
			var systems = new ManualResetEventSlim();
			api.SystemsAvailable += systems.Set;

			api.Download(true);

			// Only three seconds are waited, so this checks for silence within that window.
			Assert.False(systems.Wait(TimeSpan.FromSeconds(3)));
		}

		[Fact]
		public void SystemWithoutStationsSuggestsNone()
		{
			string cache = Directory.CreateTempSubdirectory().FullName;
			File.Copy(Path.Combine(archive, "systems_populated.json"), Path.Combine(cache, "systems_populated.json"));
			File.Copy(Path.Combine(archive, "stations.json"), Path.Combine(cache, "stations.json"));
			var api = new API(cache);

			// Barnard's Star is in the copied systems file but has no station, so even the empty
			// filter gives nothing.
			int id = api.MakePopulatedSystems().ToId("Barnard's Star");

			Assert.Empty(api.MakeStations().StationNamesBySystemId(id, ""));
		}
	}
}
