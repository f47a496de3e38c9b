/*
 * Scans the shared journal into a report, unticks one objective and adds a manual combat zone. It
 * then runs both Discord templates and checks that each prints the same lines. Finally it changes
 * a sale's profit to show how a loss is worded.
 */
using System.Linq;
using EliteBGS.BGS;
using Xunit;

namespace EliteBGS.Tests
{
	public class DiscordLogTests
	{
		[Fact]
		public void BothTemplatesReportOnlyTickedObjectives()
		{
			var report = new Report();
			report.Scan(Journal.Parse(Journal.Lines));
			foreach (var objective in report.Objectives)
				objective.IsEnabled = objective.Faction != "Sol Workers" || objective.System == "Sirius";
			var gaia = Journal.Find(report, "Sol", "Mother Gaia");
			gaia.LogEntries.Add(new CombatZone { ManuallyAdded = true, Faction = gaia.Faction, System = gaia.System, Grade = "High", Type = "Ship", Amount = 2 });

			foreach (IDiscordLogGenerator template in new IDiscordLogGenerator[] { new WelvetraDiscordLog(), new GenericDiscordLog() })
			{
				var lines = template.GenerateDiscordLog(report).Split('\n');

				Assert.Equal(4, lines.Count(x => x.StartsWith("**Location:**")));
				Assert.Contains("**Location:** Sol", lines);
				Assert.Contains(lines, x => x.StartsWith("Courier job"));
				Assert.Contains("(Inf++ x1)", lines);
				Assert.Contains("Influence gained from \"Courier job\": \"+\"", lines);
				Assert.Contains("Failed 2 mission(s) \"Deliver goods\" targeting Mother Gaia", lines);
				// The two murders add 20000 and 30000 to make 50K; the assault's 400 fine is not
				// counted among them, so the fines read 0 CR.
				Assert.Contains("Murdered 2 ships of Sol Pirates (Bounties: 50K CR, Fines: 0 CR)", lines);
				Assert.Contains("Handed in bounty vouchers for Mother Gaia", lines);
				Assert.Contains("(Total value: 210K CR)", lines);
				Assert.DoesNotContain("(Total value: 100K CR)", lines);
				// The 100000 sale minus 10 times the 8000 paid gives 20K.
				Assert.Contains("Sold 10 Gold to the Commodity Market (20K CR profit)", lines);
				Assert.Contains("Won 2 High Ship combat zone(s)", lines);
			}

			// Adjust Profit
			gaia.LogEntries.OfType<SellCargo>().Single().Profit = -500;
			// -500 is below 1000 in absolute value, so it prints as -500 CR, and a negative profit
			// is worded as a loss.
			Assert.Contains("Sold 10 Gold to the Commodity Market (-500 CR loss)\n", new WelvetraDiscordLog().GenerateDiscordLog(report));
		}
	}
}
