/*
 * Checks how Report.Scan sorts journal events into per-system, per-faction objectives and merges
 * repeated events. It also checks that a rescan replaces scanned entries but keeps manual ones,
 * and that a failure with no acceptance is only logged. The rest covers AddObjective's checks for
 * empty and duplicate objectives.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using EDJournal;
using EliteBGS.BGS;
using Xunit;

namespace EliteBGS.Tests
{
	public class ReportTests
	{
		[Fact]
		public void ScanSortsEachEventIntoItsObjective()
		{
			var report = new Report();
			report.Scan(Journal.Parse(Journal.Lines));

			// Sol gives Mother Gaia, Sol Workers and Sol Pirates, and Sirius gives Sol Workers and
			// Sirius Corp; the Nobody effect with no influence makes none.
			Assert.Equal(5, report.Objectives.Count);
			Assert.All(report.Objectives, x => Assert.False(x.ManuallyAdded));

			var gaia = Journal.Find(report, "Sol", "Mother Gaia").LogEntries;
			var mission = Assert.Single(gaia.OfType<MissionCompleted>());
			// The name comes from LocalisedName, and "++" is Mother Gaia's effect at address 10.
			Assert.Equal(("Courier job", "++"), (mission.MissionName, mission.Influence));
			var failed = Assert.Single(gaia.OfType<MissionFailed>());
			// The two failed deliveries merge into one entry counting 2.
			Assert.Equal(2, failed.Amount);
			var sold = Assert.Single(gaia.OfType<SellCargo>());
			// 100000 minus 10 times 8000 gives a profit of 20000, and the cargo name comes from
			// Type_Localised.
			Assert.Equal(("Gold", "Commodity Market", 10L, 20000L), (sold.Cargo, sold.Market, sold.Amount, sold.Profit));
			// MarketBuy has no Type_Localised, so the raw type tritium is shown.
			Assert.Equal("Bought 5 tritium at the Commodity Market (250K CR)", Assert.Single(gaia.OfType<BuyCargo>()).ToString());
			Assert.Equal(new[] { 500000L, 1500000L }, gaia.OfType<Cartographics>().Select(x => x.TotalSum));
			Assert.Equal(30000, Assert.Single(gaia.OfType<SellMicroResources>()).TotalSum);
			// 1000000 + 500000 + 200000 + 0 = 1700000.
			Assert.Equal(1700000, Assert.Single(gaia.OfType<OrganicData>()).TotalValue);
			Assert.Equal("Contributed 2 Occupied Escape Pod to Search and Rescue (40K CR)", Assert.Single(gaia.OfType<SearchAndRescue>()).ToString());
			// Vouchers group by type: bounty is 200000 + 10000 for Mother Gaia, while the 100000
			// share goes to Sol Workers (below); the CombatBond uses the top-level Faction.
			Assert.Equal(new[] { ("bounty", 210000L), ("CombatBond", 50000L) }, gaia.OfType<Vouchers>().Select(x => (x.Type, x.TotalSum)));
			var bonds = Assert.Single(gaia.OfType<FactionKillBonds>());
			// 10000 + 15000 = 25K, filed under the awarding faction.
			Assert.Equal("2 faction kill bond(s) against Sol Pirates (25K CR)", bonds.ToString());
			Assert.All(gaia.Where(x => x.OnlyControllingFaction), x => Assert.Equal("Abraham Lincoln", x.Station));

			var support = Assert.Single(Journal.Find(report, "Sirius", "Sol Workers").LogEntries.OfType<InfluenceSupport>());
			// Sol Workers' "+" at address 20 is filed under Sirius and points at the same
			// MissionCompleted object.
			Assert.Equal(("+", mission), (support.Influence, support.RelevantMission));
			Assert.Equal(100000, Assert.Single(Journal.Find(report, "Sol", "Sol Workers").LogEntries.OfType<Vouchers>()).TotalSum);

			// The only Sol Pirates entry is the merged murders (20000 + 30000); the assault adds
			// no entry of its own.
			var murders = Assert.Single(Journal.Find(report, "Sol", "Sol Pirates").LogEntries);
			Assert.Equal("Murdered 2 ships of Sol Pirates (Bounties: 50K CR, Fines: 0 CR)", murders.ToString());

			var black = Assert.Single(Journal.Find(report, "Sirius", "Sirius Corp").LogEntries.OfType<SellCargo>());
			// 9000 minus 1 times 10000 gives -1000, printed as -1K; BlackMarket true names the
			// market, and the missing localised type leaves gold.
			Assert.Equal("Sold 1 gold to the Black Market (-1K CR loss)", black.ToString());
		}

		[Fact]
		public void ScanOfAJournalTakesTheDaysFromStartThroughEnd()
		{
			string folder = Directory.CreateTempSubdirectory().FullName;
			for (int day = 1; day <= 3; ++day)
			{
				// Three files, one per day, each with a dock at 10:00 and a sale at 23:59 worth
				// day times 1000. The blank line between them is skipped by Open.
				File.WriteAllText(Path.Combine(folder, $"Journal.2022-01-0{day}T100000.01.log"),
					$"{{ \"timestamp\":\"2022-01-0{day}T10:00:00Z\", \"event\":\"Docked\", \"StarSystem\":\"Sol\", \"SystemAddress\":10, \"StationName\":\"Galileo\", \"StationFaction\":{{ \"Name\":\"Mother Gaia\" }} }}\n\n" +
					$"{{ \"timestamp\":\"2022-01-0{day}T23:59:00Z\", \"event\":\"SellExplorationData\", \"TotalEarnings\":{day}000 }}\n");
			}

			var journal = new PlayerJournal(folder);
			journal.Open();
			var report = new Report();
			// Day 3's sale at 23:59 is counted though the end is 08:00 that day, while day 1's is
			// not, so the expected range runs by whole days.
			report.Scan(journal, new DateTime(2022, 1, 2, 18, 0, 0), new DateTime(2022, 1, 3, 8, 0, 0));

			var objective = Assert.Single(report.Objectives);
			Assert.Equal(new[] { 2000L, 3000L }, objective.LogEntries.OfType<Cartographics>().Select(x => x.TotalSum));
		}

		[Fact]
		public void RescanKeepsManualCombatZoneAndDoublesNothing()
		{
			var report = new Report();
			// The lowercase system and uppercase faction still take in the scanned Sol and Mother
			// Gaia events, so objective matching ignores case.
			var objective = new Objective { System = "sol", Faction = "MOTHER GAIA", ManuallyAdded = true };
			Assert.True(report.AddObjective(objective));
			report.Scan(Journal.Parse(Journal.Lines));
			objective.LogEntries.Add(new CombatZone { ManuallyAdded = true, Faction = "MOTHER GAIA", System = "sol", Grade = "High", Type = "Ship", Amount = 2 });
			int count = objective.LogEntries.Count;

			// Without the last line, the sale at Sirius Corp.
			report.Scan(Journal.Parse(Journal.Lines.Substring(0, Journal.Lines.LastIndexOf('\n'))));

			// The Sirius Corp objective, whose only event was cut, is gone, so scanned objectives
			// are rebuilt rather than kept.
			Assert.Equal(4, report.Objectives.Count);
			Assert.Same(objective, report.Objectives[0]);
			// An unchanged count and a MissionFailed amount of 2, not 4, show that the rescan
			// replaces the scanned entries and keeps the manual combat zone.
			Assert.Equal(count, objective.LogEntries.Count);
			Assert.Single(objective.LogEntries.OfType<CombatZone>());
			Assert.Equal(2, Assert.Single(objective.LogEntries.OfType<MissionFailed>()).Amount);
		}

		[Fact]
		public void FailedMissionWithoutAcceptanceIsOnlyLogged()
		{
			var report = new Report();
			var messages = new List<string>();
			report.OnLog += messages.Add;

			// Without mission 3's acceptance its failure has nothing to pair with, so it only
			// produces one log message and the failed amount drops to 1.
			report.Scan(Journal.Parse(string.Join("\n", Journal.Lines.Split('\n')
				.Where(x => !(x.Contains("MissionAccepted") && x.Contains("\"MissionID\":3"))))));

			Assert.Contains("Deliver goods", Assert.Single(messages));
			Assert.Equal(1, Assert.Single(Journal.Find(report, "Sol", "Mother Gaia").LogEntries.OfType<MissionFailed>()).Amount);
		}

		[Fact]
		public void AddObjectiveIgnoresEmptyAndDuplicateObjectives()
		{
			var report = new Report();

			// A station alone does not make an objective valid when system and faction are empty.
			Assert.False(new Objective { System = "", Station = "Galileo", Faction = "" }.IsValid);
			Assert.True(report.AddObjective(new Objective { System = "Sol", Station = "Galileo", ManuallyAdded = true }));
			// It differs from the previous objective only by letter case and an empty rather than
			// null faction, and is refused.
			Assert.False(report.AddObjective(new Objective { System = "SOL", Station = "galileo", Faction = "" }));
			// The same system without a station but with a faction counts as a different
			// objective.
			Assert.True(report.AddObjective(new Objective { System = "Sol", Faction = "Mother Gaia" }));
			Assert.Equal(2, report.Objectives.Count);
		}
	}
}
