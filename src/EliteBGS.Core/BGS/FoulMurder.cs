/*
 * Groups crime journal entries against one faction into a single log line, adding up their
 * bounties and fines and reporting how many ships or people were killed.
 */
using EDJournal;
using System;
using System.Linq;
using System.Text;


namespace EliteBGS.BGS
{
	public class FoulMurder : LogEntry
	{


		public FoulMurder(CommitCrimeEntry e)
		{
			Entries.Add(e);
		}

		/// <summary>
		/// Taken from the first crime entry; the constructor always adds one, so First does not run
		/// on an empty list.
		/// </summary>
		public string CrimeType => Entries.OfType<CommitCrimeEntry>().First().CrimeType;
		public long Bounties => Entries.OfType<CommitCrimeEntry>().Sum(x => x.Bounty);
		public long Fines => Entries.OfType<CommitCrimeEntry>().Sum(x => x.Fine);
		
		public override int CompareTo(LogEntry other)
		{
			// Only another FoulMurder with the same faction and crime type counts as equal (0);
			// any other object, or null, gives -1.
			if (other == null || other.GetType() != typeof(FoulMurder))
			{ return -1; }

			var fm = other as FoulMurder;
			if (Faction == other.Faction && CrimeType == fm.CrimeType)
				return 0;

			return -1;
		}

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();

			string str;

			if (CrimeType == CrimeTypes.Murder)
			{
				str = Entries.Count > 1 ? "ships" : "ship";
			}
			else
			{
				str = Entries.Count > 1 ? "people" : "person";
			}

			sb.AppendFormat("Murdered {0} {1} of {2} (Bounties: {3}, Fines: {4})",
				Entries.Count, str, Faction,
				Credits.FormatCredits(Bounties), Credits.FormatCredits(Fines));
			return sb.ToString();
		}
	}
}
