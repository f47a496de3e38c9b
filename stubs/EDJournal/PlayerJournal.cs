// Stand-in for the EDJournal library: the player journal folder, every Journal.*.log file in it read in name order.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace EDJournal
{
	public class PlayerJournal
	{
		private readonly string location;

		public List<Entry> Entries { get; } = new List<Entry>();

		public PlayerJournal(string location)
		{
			this.location = Environment.ExpandEnvironmentVariables(location);
		}

		public void Open()
		{
			Entries.Clear();

			foreach (string file in Directory.GetFiles(location, "Journal.*.log").OrderBy(x => x, StringComparer.Ordinal))
			{
				// The game keeps the newest file open for writing while it runs.
				using (var fs = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
				using (var sr = new StreamReader(fs))
				{
					string line;
					while ((line = sr.ReadLine()) != null)
					{
						if (!string.IsNullOrWhiteSpace(line))
							Entries.Add(Entry.Parse(line));
					}
				}
			}
		}
	}
}
