/*
 * Provides one fixed day of journal lines, a parser that turns pasted text into typed entries, and
 * a lookup for a single scanned objective. The report and Discord tests build their reports from
 * these. They rely on the exact numbers in the lines, so changing a value here changes what those
 * tests must expect.
 */
using System.Collections.Generic;
using System.Linq;
using EDJournal;
using EliteBGS.BGS;
using Xunit;

namespace EliteBGS.Tests
{
	/// <summary>
	/// Journal lines written for the tests, as a commander would paste them into Manually Parse.
	/// </summary>
	public static class Journal
	{
		/// <summary>
		/// The commander starts undocked in Sirius, jumps to Sol (address 10) and docks at Abraham
		/// Lincoln, whose controlling faction is Mother Gaia. There they accept three missions,
		/// complete the courier and fail both deliveries, and trade, sell data and redeem vouchers.
		/// The first bounty voucher splits 200000 and 100000 between two factions, and the combat
		/// bond names its faction at top level. After undocking come two murders and an assault,
		/// plus kill bonds of 10000 and 15000. Last, at Sirius Corp's station in Sirius, one gold
		/// is sold on the black market for 9000 against 10000 paid.
		/// </summary>
		public const string Lines = @"{ ""timestamp"":""2022-01-01T10:00:00Z"", ""event"":""Location"", ""StarSystem"":""Sirius"", ""SystemAddress"":20, ""Docked"":false }
{ ""timestamp"":""2022-01-01T10:01:00Z"", ""event"":""FSDJump"", ""StarSystem"":""Sol"", ""SystemAddress"":10 }
{ ""timestamp"":""2022-01-01T10:02:00Z"", ""event"":""Docked"", ""StarSystem"":""Sol"", ""SystemAddress"":10, ""StationName"":""Abraham Lincoln"", ""StationFaction"":{ ""Name"":""Mother Gaia"" } }
{ ""timestamp"":""2022-01-01T10:03:00Z"", ""event"":""MissionAccepted"", ""Faction"":""Mother Gaia"", ""Name"":""Mission_Courier"", ""MissionID"":1 }
{ ""timestamp"":""2022-01-01T10:03:00Z"", ""event"":""MissionAccepted"", ""Faction"":""Mother Gaia"", ""Name"":""Mission_Delivery"", ""LocalisedName"":""Deliver goods"", ""MissionID"":2 }
{ ""timestamp"":""2022-01-01T10:03:00Z"", ""event"":""MissionAccepted"", ""Faction"":""Mother Gaia"", ""Name"":""Mission_Delivery"", ""LocalisedName"":""Deliver goods"", ""MissionID"":3 }
{ ""timestamp"":""2022-01-01T10:04:00Z"", ""event"":""MissionCompleted"", ""Faction"":""Mother Gaia"", ""Name"":""Mission_Courier"", ""LocalisedName"":""Courier job"", ""MissionID"":1, ""FactionEffects"":[ { ""Faction"":""Mother Gaia"", ""Influence"":[ { ""SystemAddress"":10, ""Influence"":""++"" } ] }, { ""Faction"":""Sol Workers"", ""Influence"":[ { ""SystemAddress"":20, ""Influence"":""+"" } ] }, { ""Faction"":""Nobody"", ""Influence"":[ ] } ] }
{ ""timestamp"":""2022-01-01T10:05:00Z"", ""event"":""MissionFailed"", ""Name"":""Mission_Delivery"", ""LocalisedName"":""Deliver goods"", ""MissionID"":2 }
{ ""timestamp"":""2022-01-01T10:05:00Z"", ""event"":""MissionFailed"", ""Name"":""Mission_Delivery"", ""LocalisedName"":""Deliver goods"", ""MissionID"":3 }
{ ""timestamp"":""2022-01-01T10:06:00Z"", ""event"":""MarketSell"", ""Type"":""gold"", ""Type_Localised"":""Gold"", ""Count"":10, ""TotalSale"":100000, ""AvgPricePaid"":8000 }
{ ""timestamp"":""2022-01-01T10:06:00Z"", ""event"":""MarketBuy"", ""Type"":""tritium"", ""Count"":5, ""TotalCost"":250000 }
{ ""timestamp"":""2022-01-01T10:07:00Z"", ""event"":""SellExplorationData"", ""TotalEarnings"":500000 }
{ ""timestamp"":""2022-01-01T10:07:00Z"", ""event"":""MultiSellExplorationData"", ""TotalEarnings"":1500000 }
{ ""timestamp"":""2022-01-01T10:08:00Z"", ""event"":""SellMicroResources"", ""Price"":30000 }
{ ""timestamp"":""2022-01-01T10:08:00Z"", ""event"":""SellOrganicData"", ""BioData"":[ { ""Value"":1000000, ""Bonus"":500000 }, { ""Value"":200000, ""Bonus"":0 } ] }
{ ""timestamp"":""2022-01-01T10:08:00Z"", ""event"":""SearchAndRescue"", ""Name"":""occupiedcryopod"", ""Name_Localised"":""Occupied Escape Pod"", ""Count"":2, ""Reward"":40000 }
{ ""timestamp"":""2022-01-01T10:09:00Z"", ""event"":""RedeemVoucher"", ""Type"":""bounty"", ""Amount"":300000, ""Factions"":[ { ""Faction"":""Mother Gaia"", ""Amount"":200000 }, { ""Faction"":""Sol Workers"", ""Amount"":100000 } ] }
{ ""timestamp"":""2022-01-01T10:09:00Z"", ""event"":""RedeemVoucher"", ""Type"":""bounty"", ""Amount"":10000, ""Factions"":[ { ""Faction"":""Mother Gaia"", ""Amount"":10000 } ] }
{ ""timestamp"":""2022-01-01T10:09:00Z"", ""event"":""RedeemVoucher"", ""Type"":""CombatBond"", ""Amount"":50000, ""Faction"":""Mother Gaia"" }
{ ""timestamp"":""2022-01-01T10:10:00Z"", ""event"":""Undocked"", ""StationName"":""Abraham Lincoln"" }
{ ""timestamp"":""2022-01-01T10:11:00Z"", ""event"":""CommitCrime"", ""CrimeType"":""murder"", ""Faction"":""Sol Pirates"", ""Bounty"":20000 }
{ ""timestamp"":""2022-01-01T10:11:00Z"", ""event"":""CommitCrime"", ""CrimeType"":""murder"", ""Faction"":""Sol Pirates"", ""Bounty"":30000 }
{ ""timestamp"":""2022-01-01T10:11:00Z"", ""event"":""CommitCrime"", ""CrimeType"":""assault"", ""Faction"":""Sol Pirates"", ""Fine"":400 }
{ ""timestamp"":""2022-01-01T10:12:00Z"", ""event"":""FactionKillBond"", ""Reward"":10000, ""AwardingFaction"":""Mother Gaia"", ""VictimFaction"":""Sol Pirates"" }
{ ""timestamp"":""2022-01-01T10:12:00Z"", ""event"":""FactionKillBond"", ""Reward"":15000, ""AwardingFaction"":""Mother Gaia"", ""VictimFaction"":""Sol Pirates"" }
{ ""timestamp"":""2022-01-01T10:13:00Z"", ""event"":""FSDJump"", ""StarSystem"":""Sirius"", ""SystemAddress"":20 }
{ ""timestamp"":""2022-01-01T10:14:00Z"", ""event"":""Docked"", ""StarSystem"":""Sirius"", ""SystemAddress"":20, ""StationName"":""Patterson Enterprise"", ""StationFaction"":{ ""Name"":""Sirius Corp"" } }
{ ""timestamp"":""2022-01-01T10:15:00Z"", ""event"":""MarketSell"", ""Type"":""gold"", ""Count"":1, ""TotalSale"":9000, ""AvgPricePaid"":10000, ""BlackMarket"":true }";

		// What LoadEntriesWindow hands to MainWindow: every pasted line through Entry.Parse.
		public static List<Entry> Parse(string lines)
		{
			// Trim drops the trailing newline so no empty last line is parsed. Splitting on '\n'
			// alone leaves a '\r' at each line end when the text has CRLF breaks, which
			// JObject.Parse skips as JSON whitespace. A blank line in the middle would reach
			// JObject.Parse and throw.
			return lines.Trim().Split('\n').Select(Entry.Parse).ToList();
		}

		public static Objective Find(Report report, string system, string faction)
		{
			// Assert.Single fails on zero or on several matches, so this also checks that the
			// objective is unique. Matching is exact, with no station, so an objective stored as
			// "sol" or with a station is not found.
			return Assert.Single(report.Objectives, x => x.System == system && x.Station == null && x.Faction == faction);
		}
	}
}
