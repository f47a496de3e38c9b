/*
 * Loads a populated-systems JSON array into memory and answers name queries on it. It provides the
 * full name list, a case-insensitive substring search and a name-to-id lookup. FromFile parses the
 * file and builds the name array and the dictionary before returning.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;


namespace EliteBGS.EDDB
{
	public class PopulatedSystems
	{
		private string json_file = null;
		private JArray root = null;
		private Dictionary<string, int> to_id;
		

		private string[] system_names = null;

		public static PopulatedSystems FromFile(string file)
		{
			PopulatedSystems popsys = new PopulatedSystems();
			string json = File.ReadAllText(file);

			popsys.json_file = file;
			popsys.root = JArray.Parse(json);
			popsys.Initialise();

			return popsys;
		}

		private void Initialise()
		{
			MakeSystemNames();

			// ToDictionary throws ArgumentException when two entries share a name, so a file with
			// duplicate names cannot be loaded.
			to_id = root.ToDictionary(x => x.Value<string>("name"), x => x.Value<int>("id"));
		}

		public int ToId(string name)
		{	
			// Linear case-insensitive scan of the map; First throws InvalidOperationException when
			// no name matches.
			return to_id.First(x => string.Compare(x.Key, name, true) == 0).Value;
		}

		private void MakeSystemNames()
		{
			if (root == null)
			{
				throw new InvalidDataException("no JSON loaded");
			}

			// The cached array is reused unless it is missing or empty.
			if (system_names != null && system_names.Length > 0)
				return;

			IEnumerable<string> names = root.Children<JObject>().Select(x => x.Value<string>("name"));

			system_names = names.ToArray();
		}


		public string[] SystemNames
		{
			get
			{
				MakeSystemNames();

				return system_names;
			}
		}

		public string[] SystemNamesByFilter(string filter)
		{
			MakeSystemNames();

			CultureInfo ci = CultureInfo.InvariantCulture;

			// Invariant-culture, case-insensitive substring match, e.g. filter "ab" matches "Abc"
			// and "xAB"; an empty filter matches every name because IndexOf then returns 0.
			return system_names.Where(x=>ci.CompareInfo.IndexOf(x, filter, CompareOptions.IgnoreCase) > -1).ToArray();
		}

		public string JSONFile => json_file;
		public JArray Root => root;
	}
}
