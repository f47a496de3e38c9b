/*
 * Turns a single or multi-page exploration data sale into a log entry for the station's
 * controlling faction, with its total earnings fixed at construction.
 */
using EDJournal;

namespace EliteBGS.BGS
{
	public class Cartographics : LogEntry
	{
		public Cartographics(SellExplorationDataEntry e)
		{
			Entries.Add(e);
			TotalSum = e.TotalEarnings;
		}

		public Cartographics(MultiSellExplorationDataEntry e)
		{
			Entries.Add(e);
			TotalSum = e.TotalEarnings;
		}

		public long TotalSum { get; }

		public override string ToString()
		{
			return string.Format("Sold one page of universal cartographics ({0})", Credits.FormatCredits(TotalSum));
		}

		public override bool OnlyControllingFaction => true;
	}
}
