/*
 * Describes one sale of cargo at the commodity or black market with its profit or loss, credited
 * to the controlling faction.
 */
using EDJournal;
using System.Text;

namespace EliteBGS.BGS
{
	public class SellCargo : LogEntry
	{
		public SellCargo(MarketSellEntry e)
		{
			Entries.Add(e);
			Cargo = e.TypeLocalised ?? e.Type;
			Market = e.BlackMarket ? "Black Market" : "Commodity Market";
			Amount = e.Count;
			// Sale total minus average cost paid, e.g. 10 units sold for 5000 at an average of 400
			// paid gives 1000.
			Profit = e.TotalSale - e.AvgPricePaid * e.Count;
		}

		public string Cargo { get; }
		public string Market { get; }
		public long Amount { get; }
		public long Profit { get; set; }

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();

			sb.AppendFormat("Sold {0} {1} to the {2}", Amount, Cargo, Market);
			if (Profit != 0)
			{
				sb.AppendFormat(" ({0} {1})", Credits.FormatCredits(Profit), Profit < 0 ? "loss" : "profit");
			}

			return sb.ToString();
		}

		public override bool OnlyControllingFaction => true;
	}
}
