/*
 * Groups faction kill bonds by awarding faction and victim faction; the victim comes from the
 * first bond, while the total adds up the rewards of every bond merged in.
 */
using EDJournal;
using System.Linq;

namespace EliteBGS.BGS
{
	public class FactionKillBonds : LogEntry
	{
		public FactionKillBonds(FactionKillBondEntry e)
		{
			Entries.Add(e);
			Faction = e.AwardingFaction;
		}

		public string VictimFaction => Entries.OfType<FactionKillBondEntry>().First().VictimFaction;
		public long TotalSum => Entries.OfType<FactionKillBondEntry>().Sum(x => x.Reward);

		/// <summary>
		/// Returns 0 only for another bond group with the same awarding and victim faction, so a
		/// scan adds the new bond to the existing group; otherwise -1.
		/// </summary>
		public override int CompareTo(LogEntry other)
		{
			if (!(other is FactionKillBonds bonds))
				return -1;

			if (bonds.Faction == Faction && bonds.VictimFaction == VictimFaction)
				return 0;

			return -1;
		}

		public override string ToString()
		{
			return string.Format("{0} faction kill bond(s) against {1} ({2})",
				Entries.Count, VictimFaction, Credits.FormatCredits(TotalSum));
		}
	}
}
