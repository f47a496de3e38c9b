/*
 * Stores application settings and objectives as JSON files in an EliteBGS folder under the user's
 * roaming application data, creating the folder on construction. Each property change on the
 * global settings object saves them at once, and errors are ignored. The load methods replace the
 * in-memory data; File.OpenRead throws if a file is missing.
 */
using EliteBGS.BGS;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Text;

namespace EliteBGS.Util
{
	public class Config
	{
		private string config_folder = null;
		private string objectives_file = null;
		private string config_file = null;


		private AppConfig global_config = new AppConfig();

		public Config()
		{
			DetermineConfigFolder();
			global_config.PropertyChanged += Global_config_PropertyChanged;
		}

		private void Global_config_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Save failures raised by a property change are swallowed, so changing a setting never
			// throws to its caller.
			try
			{
				SaveGlobal();
			}
			catch (Exception)
			{ }
		}

		public string ConfigPath => config_folder;
		public AppConfig Global => global_config;
		

		private void DetermineConfigFolder()
		{
			string folder = Environment.ExpandEnvironmentVariables(@"%appdata%\EliteBGS");

			if (!Directory.Exists(folder))
			{
				Directory.CreateDirectory(folder);
			}

			config_folder = folder;
			objectives_file = Path.Combine(config_folder, "objectives.json");
			config_file = Path.Combine(config_folder, "config.json");
		}


		public void SaveGlobal()
		{
			var serializer = JsonSerializer.CreateDefault();

			using (FileStream fs = File.OpenWrite(config_file))
			{
				// OpenWrite does not truncate an existing file, so clearing it first keeps a
				// shorter JSON document from leaving old bytes at the end.
				fs.SetLength(0);
				fs.Flush();
				using (var sw = new StreamWriter(fs, Encoding.UTF8))
				using (var jw = new JsonTextWriter(sw))
					serializer.Serialize(jw, global_config);
			}
		}

		public void LoadGlobal()
		{
			var serializer = JsonSerializer.CreateDefault();

			using (var fs = File.OpenRead(config_file))
			using (var sr = new StreamReader(fs, Encoding.UTF8))
			using (var jr = new JsonTextReader(sr))
			{
				var config = serializer.Deserialize<AppConfig>(jr);
				// A null result keeps the current settings; a loaded object needs the autosave
				// handler attached here, since only the constructor's object was subscribed.
				if (config != null)
				{
					global_config = config;
					global_config.PropertyChanged += Global_config_PropertyChanged;
				}
			}
		}

		public void SaveObjectives(Report report)
		{
			var serializer = JsonSerializer.CreateDefault();

			using (FileStream fs = File.OpenWrite(objectives_file))
			{
				fs.SetLength(0);
				fs.Flush();
				using (var sw = new StreamWriter(fs, Encoding.UTF8))
				using (var jw = new JsonTextWriter(sw))
					serializer.Serialize(jw, report.Objectives);
			}
		}

		public void LoadObjectives(Report report)
		{
			var serializer = JsonSerializer.CreateDefault();

			using (var fs = File.OpenRead(objectives_file))
			using (var sr = new StreamReader(fs, Encoding.UTF8))
			using (var jr = new JsonTextReader(sr))
			{
				var obj = serializer.Deserialize<List<Objective>>(jr);
				// Replaces the report's whole objective list with the loaded one.
				report.Objectives = obj;
			}
		}
	}
}
