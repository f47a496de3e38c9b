/*
 * Keeps local copies of the populated-systems and stations archives in a cache folder and
 * announces through events when they are ready. It downloads a file when it is missing or when
 * forced. A completed download invokes the event delegate passed along as its user state.
 * StationsAvailable is subscribed in Initialise, so every stations announcement (from a download,
 * Download or CheckDatabases) rebuilds a compact per-system station-name file and then raises
 * DatabaseUpdateFinished. Progress events fire on each download progress change and for each
 * translated station. The Make methods need the files on disk and build in-memory lookups from
 * them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace EliteBGS.EDDB
{
	public class API
	{
		public delegate void DatabaseAvailableDelegate();
		public delegate void DatabaseUpdateProgressDelegate();

		public event DatabaseAvailableDelegate SystemsAvailable;
		public event DatabaseAvailableDelegate StationsAvailable;

		public event DatabaseUpdateProgressDelegate DatabaseUpdateProgress;
		public event DatabaseUpdateProgressDelegate DatabaseUpdateFinished;

		private string cache_folder = null;
		private string systems_file = null;
		private string stations_file = null;
		private string stations_file_short = null;
		
		public string SystemsFile => systems_file;
		public string StationsFile => stations_file;
		public string StationsFileShort => stations_file_short;

		public string Cache { get => cache_folder; set => cache_folder = value; }

		/// <summary>
		/// The EDDB_ARCHIVE environment variable, when set, replaces the default archive base; both
		/// file URLs are rebuilt from it on every access.
		/// </summary>
		private static string EDDB_ARCHIVE => Environment.GetEnvironmentVariable("EDDB_ARCHIVE") ?? "https://eddb.io/archive/v6";
		private static string EDDB_SYSTEMS_ARCHIVE => EDDB_ARCHIVE + "/systems_populated.json";
		private static string EDDB_STATIONS_ARCHIVE => EDDB_ARCHIVE + "/stations.json";

		public API(string cache_folder)
		{
			Initialise(cache_folder);
		}

		

		private void Initialise(string cache_folder)
		{
			this.cache_folder = cache_folder;
			systems_file = Path.Combine(this.cache_folder, "systems_populated.json");
			stations_file = Path.Combine(this.cache_folder, "stations.json");
			stations_file_short = Path.Combine(this.cache_folder, "stations_short.json");

			// Subscribing here means StationsAvailable has a handler from construction on, so its
			// delegate is never null and each stations announcement triggers translation and the
			// finished event.
			StationsAvailable += API_StationsAvailable;
		}

		private void API_StationsAvailable()
		{	
			TranslateStations();

			DatabaseUpdateFinished?.Invoke();
		}

		private void DownloadFile(string url, string file, DatabaseAvailableDelegate notifier)
		{
			WebClient client = new WebClient();
			client.DownloadFileCompleted += Client_DownloadFileCompleted;
			client.DownloadProgressChanged += Client_DownloadProgressChanged;

			// The notifier travels as the async user state; passing an event hands over its
			// invocation list as of this call, so handlers added later do not run when this
			// download ends.
			client.DownloadFileAsync(new Uri(url), file, notifier);
		}

		private void Client_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
		{
			DatabaseUpdateProgress?.Invoke();
		}

		private void Client_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
		{
			// Failed or cancelled downloads, and a null notifier (an event with no subscribers),
			// end silently and raise nothing.
			if (e.Error != null || e.Cancelled || !(e.UserState is DatabaseAvailableDelegate d))
				return;

			d();
		}

		private void TranslateStations()
		{
			if (!HaveStationsFile)
				return;

			DateTime shortdate = File.GetLastWriteTimeUtc(StationsFileShort);
			DateTime longdate = File.GetLastWriteTimeUtc(StationsFile);

			// The short file is rebuilt only when it is absent or the full stations file was
			// written after it; equal timestamps count as current.
			if (HaveStationsFileShort && longdate <= shortdate)
			{
				return;
			}

			// Groups station names by system id, e.g. stations (5,"A"), (5,"B"), (7,"C") become
			// {"5":["A","B"],"7":["C"]} once written below.
			var grp = new Dictionary<int, List<string>>();

			using (var sr = new StreamReader(StationsFile))
			{
				using (var jtr = new JsonTextReader(sr))
				{
					var root = (JArray)JArray.ReadFrom(jtr);

					foreach (var child in root.Children<JObject>())
					{
						int system_id = child.Value<int>("system_id");
						string name = child.Value<string>("name");

						if (!grp.ContainsKey(system_id))
						{
							grp.Add(system_id, new List<string>());
						}

						DatabaseUpdateProgress?.Invoke();

						grp[system_id].Add(name);
					}
				}
			}

			var jsongrp = new JObject();

			foreach (int sys in grp.Keys)
			{
				var array = new JArray();
				foreach (var ent in grp[sys])
				{
					array.Add(ent);
				}
				jsongrp.Add(sys.ToString(), array);
			}

			using (var sw = new StreamWriter(stations_file_short))
			{
				using (var jsw = new JsonTextWriter(sw))
				{
					jsongrp.WriteTo(jsw);
				}
			}
		}


		/// <summary>
		/// Raises the availability events only for files already cached; nothing is downloaded
		/// here.
		/// </summary>
		public void CheckDatabases()
		{
			if (HaveSystemsFile)
			{
				SystemsAvailable?.Invoke();
			}

			if (HaveStationsFile)
			{
				StationsAvailable?.Invoke();
			}
		}

		public void Download(bool force)
		{
			
			// force re-downloads an existing file; otherwise a cached file is announced at once
			// and synchronously, whereas a download announces later from the completion callback.
			if (!HaveSystemsFile || force)
			{
				DownloadFile(EDDB_SYSTEMS_ARCHIVE, systems_file, SystemsAvailable);
			}
			else
			{
				SystemsAvailable?.Invoke();
			}

			if (!HaveStationsFile || force)
			{
				DownloadFile(EDDB_STATIONS_ARCHIVE, stations_file, StationsAvailable);
			}
			else
			{
				StationsAvailable?.Invoke();
			}
		}

		public void Download()
		{
			Download(false);
		}
		
		public bool HaveSystemsFile
		{
			get => !(systems_file is null) && File.Exists(systems_file);
		}

		public bool HaveStationsFile
		{
			get => !(stations_file is null) && File.Exists(stations_file);
		}

		public bool HaveStationsFileShort
		{
			get => stations_file_short != null && File.Exists(stations_file_short);
		}

		public PopulatedSystems MakePopulatedSystems()
		{
			if (!HaveSystemsFile)
				throw new InvalidOperationException("no local systems file downloaded");

			return PopulatedSystems.FromFile(SystemsFile);
		}

		public Stations MakeStations()
		{
			if (!HaveStationsFile)
				throw new InvalidOperationException("no local systems file downloaded");

			// Brings the short file up to date before reading it, because Stations is built from
			// the per-system short file, not the full archive.
			TranslateStations();

			return Stations.FromFile(StationsFileShort);
		}
	}
}
