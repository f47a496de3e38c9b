/*
 * Describes a system, station and faction target that log entries are grouped under. Only
 * location, faction and the manual flag go to JSON, while UI state and the collected entries do
 * not.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;

namespace EliteBGS.BGS
{
	public class Objective
	{
		public string System { get; set; }
		public string Station { get; set; }
		public string Faction { get; set; }
		public bool ManuallyAdded { get; set; }

		[JsonIgnore]
		public bool IsEnabled { get; set; }

		[JsonIgnore]
		public bool IsExpanded { get; set; }

		[JsonIgnore]
		public List<LogEntry> LogEntries { get; } = new List<LogEntry>();

		/// <summary>
		/// Valid when a system or a faction is given; a station alone is not enough.
		/// </summary>
		[JsonIgnore]
		public bool IsValid => !string.IsNullOrEmpty(System) || !string.IsNullOrEmpty(Faction);

		public string ToShortString()
		{
			if (string.IsNullOrEmpty(Station))
				return System;

			return string.Format("{0}, {1}", Station, System);
		}

		public override string ToString()
		{
			// Joins only the non-empty parts, e.g. a system and faction with no station give
			// "System, Faction".
			return string.Join(", ", new[] { System, Station, Faction }.Where(x => !string.IsNullOrEmpty(x)));
		}
	}
}
