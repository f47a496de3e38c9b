/*
 * Wraps one market purchase journal entry as a log entry for the station's controlling faction,
 * described from the first purchase it holds.
 */
using EDJournal;
using System.Linq;

namespace EliteBGS.BGS
{
	public class BuyCargo : LogEntry
	{
		public BuyCargo(MarketBuyEntry e)
		{
			Entries.Add(e);
		}

		public override string ToString()
		{
			MarketBuyEntry buy = Entries.OfType<MarketBuyEntry>().First();

			return string.Format("Bought {0} {1} at the Commodity Market ({2})",
				buy.Count, buy.TypeLocalised ?? buy.Type, Credits.FormatCredits(buy.TotalCost));
		}

		public override bool OnlyControllingFaction => true;
	}
}
