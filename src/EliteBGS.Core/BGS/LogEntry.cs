using EDJournal;
using System.Collections.Generic;

namespace EliteBGS.BGS
{
	public class LogEntry
	{
		public List<Entry> Entries { get; } = new List<Entry>();

		public string System { get; set; }
		public string Station { get; set; }
		public string Faction { get; set; }
		public bool ManuallyAdded { get; set; }

		/// <summary>
		/// 0 where other is the same entry, so that the journal entries of both count as one.
		/// </summary>
		public virtual int CompareTo(LogEntry other)
		{
			return -1;
		}

		/// <summary>
		/// Whether the entry counts for the controlling faction of the station it happened at.
		/// </summary>
		public virtual bool OnlyControllingFaction => false;
	}
}
