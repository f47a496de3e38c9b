/*
 * Loads a JSON object that maps system ids to arrays of station names, indexes it by integer id,
 * and answers case-insensitive substring searches; FromFile is the only way to build an instance
 * and fill its index.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace EliteBGS.EDDB
{
	public class Stations
	{
		public JObject JSON => root;

		private JObject root = null;
		private Dictionary<int, List<string>> by_system_id = null;

		private Stations() { }

		private void Initialise()
		{
			by_system_id = new Dictionary<int, List<string>>();

			foreach (var property in root.Properties())
			{
				// Each property name must be an integer system id; int.Parse throws on any other
				// name.
				int sysid = int.Parse(property.Name);
				var names = root.Value<JArray>(sysid.ToString()).Values<string>().ToArray();

				if (!by_system_id.ContainsKey(sysid))
				{
					by_system_id[sysid] = new List<string>();
				}

				by_system_id[sysid].AddRange(names);
			}
		}
		
		public static Stations FromFile(string filename)
		{
			string text = File.ReadAllText(filename);
			var st = new Stations();

			st.root = JObject.Parse(text);
			st.Initialise();

			return st;
		}

		public string[] StationNamesBySystemId(int systemid, string filter)
		{
			if (!by_system_id.ContainsKey(systemid))
				return new string[0];

			// Keeps names that contain the filter anywhere, ignoring case under the invariant
			// culture, so "port" matches "North Port".
			return by_system_id[systemid].Where(x => CultureInfo.InvariantCulture.CompareInfo.IndexOf(x, filter, CompareOptions.IgnoreCase) > -1).ToArray();
		}
	}
}
