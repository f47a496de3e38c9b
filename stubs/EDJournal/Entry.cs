// Stand-in for the EDJournal library: one line of the player journal, typed by its "event".
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace EDJournal
{
	public class Entry
	{
		private static readonly Dictionary<string, Func<Entry>> types = new Dictionary<string, Func<Entry>>
		{
			{ "MissionAccepted", () => new MissionAcceptedEntry() },
			{ "MissionCompleted", () => new MissionCompletedEntry() },
			{ "MissionFailed", () => new MissionFailedEntry() },
			{ "CommitCrime", () => new CommitCrimeEntry() },
			{ "RedeemVoucher", () => new RedeemVoucherEntry() },
			{ "FactionKillBond", () => new FactionKillBondEntry() },
			{ "SellExplorationData", () => new SellExplorationDataEntry() },
			{ "MultiSellExplorationData", () => new MultiSellExplorationDataEntry() },
			{ "SellMicroResources", () => new SellMicroResourcesEntry() },
			{ "MarketBuy", () => new MarketBuyEntry() },
			{ "MarketSell", () => new MarketSellEntry() },
			{ "SellOrganicData", () => new SellOrganicDataEntry() },
			{ "SearchAndRescue", () => new SearchAndRescueEntry() },
			{ "Location", () => new LocationEntry() },
			{ "FSDJump", () => new FSDJumpEntry() },
			{ "Docked", () => new DockedEntry() },
			{ "Undocked", () => new UndockedEntry() },
		};

		public JObject JSON { get; private set; }
		public string Event => JSON.Value<string>("event");
		public DateTime Timestamp => JSON.Value<DateTime>("timestamp");

		public static Entry Parse(string line)
		{
			JObject json = JObject.Parse(line);
			Entry entry = types.TryGetValue(json.Value<string>("event") ?? "", out Func<Entry> make) ? make() : new Entry();

			entry.JSON = json;
			return entry;
		}
	}
}
