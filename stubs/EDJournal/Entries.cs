// Stand-in for the EDJournal library: the typed journal events, with the fields that EliteBGS reads.
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace EDJournal
{
	public class MissionAcceptedEntry : Entry
	{
		public string Faction => JSON.Value<string>("Faction");
		public long MissionID => JSON.Value<long>("MissionID");
	}

	public class InfluenceEffect
	{
		public long SystemAddress { get; set; }
		public string Influence { get; set; }
	}

	public class FactionEffect
	{
		public string Faction { get; set; }
		public List<InfluenceEffect> Influence { get; set; } = new List<InfluenceEffect>();
	}

	public class MissionCompletedEntry : Entry
	{
		public string Faction => JSON.Value<string>("Faction");
		public string Name => JSON.Value<string>("Name");
		public string LocalisedName => JSON.Value<string>("LocalisedName");
		public List<FactionEffect> FactionEffects => JSON["FactionEffects"]?.ToObject<List<FactionEffect>>() ?? new List<FactionEffect>();
	}

	public class MissionFailedEntry : Entry
	{
		public string Name => JSON.Value<string>("Name");
		public string HumanReadableName => JSON.Value<string>("LocalisedName");
		public long MissionID => JSON.Value<long>("MissionID");
	}

	public class CommitCrimeEntry : Entry
	{
		public string CrimeType => JSON.Value<string>("CrimeType");
		public string Faction => JSON.Value<string>("Faction");
		public long Bounty => JSON.Value<long>("Bounty");
		public long Fine => JSON.Value<long>("Fine");
	}

	public class VoucherFaction
	{
		public string Faction { get; set; }
		public long Amount { get; set; }
	}

	public class RedeemVoucherEntry : Entry
	{
		public string Type => JSON.Value<string>("Type");
		public long Amount => JSON.Value<long>("Amount");
		public string Faction => JSON.Value<string>("Faction");
		public List<VoucherFaction> Factions => JSON["Factions"]?.ToObject<List<VoucherFaction>>() ?? new List<VoucherFaction>();
	}

	public class FactionKillBondEntry : Entry
	{
		public long Reward => JSON.Value<long>("Reward");
		public string AwardingFaction => JSON.Value<string>("AwardingFaction");
		public string VictimFaction => JSON.Value<string>("VictimFaction");
	}

	public class SellExplorationDataEntry : Entry
	{
		public long TotalEarnings => JSON.Value<long>("TotalEarnings");
	}

	public class MultiSellExplorationDataEntry : Entry
	{
		public long TotalEarnings => JSON.Value<long>("TotalEarnings");
	}

	public class SellMicroResourcesEntry : Entry
	{
		public int Price => JSON.Value<int>("Price");
	}

	public class MarketBuyEntry : Entry
	{
		public string Type => JSON.Value<string>("Type");
		public string TypeLocalised => JSON.Value<string>("Type_Localised");
		public long Count => JSON.Value<long>("Count");
		public long TotalCost => JSON.Value<long>("TotalCost");
	}

	public class MarketSellEntry : Entry
	{
		public string Type => JSON.Value<string>("Type");
		public string TypeLocalised => JSON.Value<string>("Type_Localised");
		public long Count => JSON.Value<long>("Count");
		public long TotalSale => JSON.Value<long>("TotalSale");
		public long AvgPricePaid => JSON.Value<long>("AvgPricePaid");
		public bool BlackMarket => JSON.Value<bool>("BlackMarket");
	}

	public class SellOrganicDataEntry : Entry
	{
		public long TotalValue => JSON["BioData"]?.Sum(x => x.Value<long>("Value") + x.Value<long>("Bonus")) ?? 0;
	}

	public class SearchAndRescueEntry : Entry
	{
		public string NameLocalised => JSON.Value<string>("Name_Localised") ?? JSON.Value<string>("Name");
		public long Count => JSON.Value<long>("Count");
		public long Reward => JSON.Value<long>("Reward");
	}

	public class LocationEntry : Entry
	{
		public string StarSystem => JSON.Value<string>("StarSystem");
		public long SystemAddress => JSON.Value<long>("SystemAddress");
		public bool Docked => JSON.Value<bool>("Docked");
		public string StationName => JSON.Value<string>("StationName");
		public string StationFaction => JSON["StationFaction"]?.Value<string>("Name");
	}

	public class FSDJumpEntry : Entry
	{
		public string StarSystem => JSON.Value<string>("StarSystem");
		public long SystemAddress => JSON.Value<long>("SystemAddress");
	}

	public class DockedEntry : Entry
	{
		public string StarSystem => JSON.Value<string>("StarSystem");
		public long SystemAddress => JSON.Value<long>("SystemAddress");
		public string StationName => JSON.Value<string>("StationName");
		public string StationFaction => JSON["StationFaction"]?.Value<string>("Name");
	}

	public class UndockedEntry : Entry
	{
	}
}
