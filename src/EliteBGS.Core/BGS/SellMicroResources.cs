/*
 * Adds up the prices of the micro resource sales held here and reports the total for the station's
 * controlling faction.
 */
using EDJournal;
using System.Linq;

namespace EliteBGS.BGS
{
	public class SellMicroResources : LogEntry
	{
		public SellMicroResources(SellMicroResourcesEntry e)
		{
			Entries.Add(e);
		}

		public int TotalSum => Entries.OfType<SellMicroResourcesEntry>().Sum(x => x.Price);

		public override string ToString()
		{
			return string.Format("Sold {0} worth of Micro Resources", Credits.FormatCredits(TotalSum));
		}

		public override bool OnlyControllingFaction => true;
	}
}
