/*
 * Turns a report's objectives into a Discord message. Each enabled objective with log entries gets
 * a bold date, location and faction header, then a code block holding sections built from its
 * entries. Each Build method filters the entries by type and returns an empty string when nothing
 * applies, so absent sections leave no gap. Sections end in a blank line, and the combined text is
 * trimmed before the block is closed. Objectives appear in report order.
 */
using EDJournal;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace EliteBGS.BGS
{
	public class GenericDiscordLog : IDiscordLogGenerator
	{
		private string FormatDate()
		{
			// Uses today's local date, not the time of any log entry.
			return DateTime.Now.ToString("dd/MM/yyyy");
		}

		private string BuildCartographics(Objective objective)
		{
			// Exact type match, so subclasses of Cartographics are left out, unlike the OfType
			// filters used in other sections.
			var carto = objective.LogEntries.Where(entries => entries.GetType() == typeof(Cartographics));
			int count = carto.Count();
			long total = carto.Sum(x => (x as Cartographics).TotalSum);

			// Nothing is printed unless there is at least one entry and the summed value is
			// positive.
			if (!(count > 0 && total > 0))
				return "";

			return $"Sold {count} page(s) worth of universal cartographics\n(Total value: {Credits.FormatCredits(total)})\n\n";
		}

		private string BuildCargoSold(Objective objective)
		{
			StringBuilder sb = new StringBuilder();
			var list = objective.LogEntries.OfType<SellCargo>().ToArray();

			if (list is null || list.Length == 0)
				return sb.ToString();

			foreach (var ent in list)
			{
				sb.AppendFormat("{0}\n", ent.ToString());
			}
			// The trailing blank line separates this section from the next one.
			sb.AppendFormat("\n");

			return sb.ToString();
		}

		private string BuildMicroResourcesSold(Objective objective)
		{
			var micro = objective.LogEntries.Where(entries => entries.GetType() == typeof(SellMicroResources));
			int sum = micro.Sum(x => (x as SellMicroResources).TotalSum);

			if (!(sum > 0))
				return "";

			return $"Sold {Credits.FormatCredits(sum)} worth of Micro Resources\n";
		}

		private string BuildKillBonds(Objective objective)
		{
			StringBuilder sb = new StringBuilder();
			var list = objective.LogEntries.OfType<FactionKillBonds>().ToArray();

			if (list is null || list.Length == 0)
				return sb.ToString();

			foreach (var ent in list)
			{
				sb.AppendFormat("{0}\n", ent.ToString());
			}
			sb.AppendFormat("\n");

			return sb.ToString();
		}

		private string BuildVouchers(Objective objective)
		{
			StringBuilder sb = new StringBuilder();
			var vouchers = objective.LogEntries.Where(entries => entries.GetType() == typeof(Vouchers));

			string ret;

			if (vouchers is null || vouchers.Count() <= 0)
			{
				ret = "";
			}
			else
			{
				foreach (var v in vouchers)
				{
					var voucher = v as Vouchers;
					// Writes one paragraph per Vouchers entry; entries are not merged by type or
					// faction.
					sb.AppendFormat("Handed in {0} vouchers for {1}\n", voucher.Type, voucher.Faction);
					sb.AppendFormat("(Total value: {0})\n", Credits.FormatCredits(voucher.TotalSum));
					sb.AppendFormat("\n");
				}

				ret = sb.ToString();
			}
			return ret;
		}

		private string BuildFailedMissions(Objective objective)
		{
			var failed = objective.LogEntries.OfType<MissionFailed>().ToArray();
			StringBuilder sb = new StringBuilder();

			if (failed.Length == 0)
				return "";

			foreach (var f in failed)
			{
				MissionFailedEntry fail = f.Failed;

				// Prefers the readable mission name and falls back to the raw name when it is
				// null.
				sb.AppendFormat("Failed {0} mission(s) \"{1}\" targeting {2}\n",
					f.Amount,
					fail.HumanReadableName ?? fail.Name,
					f.Faction);

			}
			sb.Append("\n");
			return sb.ToString();
		}

		private string BuildMissionList(Objective objective)
		{

			// Maps each mission name to a count of completions per influence string.
			Dictionary<string, Dictionary<string, int>> missions = new Dictionary<string, Dictionary<string, int>>();
			StringBuilder sb = new StringBuilder();
			int sum = 0;

			var missioncompleted = objective.LogEntries.Where(entries => entries.GetType() == typeof(MissionCompleted));

			if (missioncompleted != null)
			{
				foreach (MissionCompleted mc in missioncompleted)
				{
					if (!missions.ContainsKey(mc.MissionName))
					{
						missions[mc.MissionName] = new Dictionary<string, int>();
					}

					if (!missions[mc.MissionName].ContainsKey(mc.Influence))
					{
						missions[mc.MissionName][mc.Influence] = 0;
					}

					missions[mc.MissionName][mc.Influence]++;

					// The total adds the length of each influence string, e.g. three completions
					// with strings of lengths 2, 2 and 3 give 7.
					sum += mc.Influence.Length;
				}

				foreach (var mission in missions)
				{
					if (objective.Faction != null)
					{
						sb.AppendFormat("{0}\n", mission.Key);
					}
					else
					{
						sb.AppendFormat("{0}\n", mission.Key);
					}

					sb.Append("(");

					// Influence keys are listed shortest first, producing lines such as "(InfAB
					// x2, InfABC x1)".
					var order = mission.Value.OrderBy(x => x.Key.Length);
					foreach (var x in order)
					{
						sb.AppendFormat("Inf{0} x{1}, ", x.Key, x.Value);
					}
					// Drops the ", " after the last pair; every inner dictionary holds at least
					// one entry, so there is always a pair to trim.
					sb.Remove(sb.Length - 2, 2);

					sb.Append(")\n\n");
				}

				var support = objective.LogEntries.OfType<InfluenceSupport>();
				foreach (var inf in support)
				{
					sb.Append(inf.ToString());
					sb.Append("\n");
					// Influence support adds to the same total as the completed missions.
					sum += inf.Influence.Length;
				}
				if (support.Count() > 0)
				{
					sb.Append("\n");
				}
				// The total line appears only when some influence was counted.
				if(sum > 0) sb.AppendFormat("Total Influence: {0}\n\n", sum);
			}

			return sb.ToString();
		}
		
		private string BuildCombatZones(Objective objective)
		{
			StringBuilder sb = new StringBuilder();
			var czs = objective.LogEntries.OfType<CombatZone>().ToArray();
			if (czs == null || czs.Length == 0)
				return sb.ToString();

			foreach (var cz in czs)
			{
				sb.AppendFormat("{0}\n", cz.ToString());
			}
			sb.Append("\n");
			return sb.ToString();
		}

		private string BuildMurders(Objective objective)
		{
			var foul = objective.LogEntries.OfType<FoulMurder>().ToArray();
			StringBuilder sb = new StringBuilder();

			if (foul.Length == 0)
				return "";

			foreach (var murder in foul)
			{
				sb.Append(murder.ToString());
				sb.Append("\n");
			}

			sb.Append("\n");

			return sb.ToString();
		}

		private string BuildMarketBuy(Objective objective)
		{
			var buys = objective.LogEntries.OfType<BuyCargo>().ToArray();
			var sb = new StringBuilder();

			if (buys.Length == 0)
				return "";

			foreach(var buy in buys)
			{
				sb.Append(buy.ToString());
				sb.Append("\n");
			}

			sb.Append("\n");

			return sb.ToString();
		}

		public string GenerateDiscordLog(Report report)
		{
			StringBuilder sb = new StringBuilder();

			foreach (var objective in report.Objectives)
			{
				// Objectives without entries, and disabled ones, are skipped entirely, header
				// included.
				if (!(objective.LogEntries.Count > 0))
					continue;

				if (!objective.IsEnabled)
					continue;

				sb.AppendFormat("**Date:** {0}\n", FormatDate());
				sb.AppendFormat("**Location:** {0}\n", objective.ToShortString());
				sb.AppendFormat("**Faction:** {0}\n", objective.Faction);
				sb.Append("\n");

				sb.Append("```\n");

				StringBuilder tmp = new StringBuilder();

				tmp.Append(BuildMissionList(objective));
				tmp.Append(BuildFailedMissions(objective));
				tmp.Append(BuildMurders(objective));
				tmp.Append(BuildVouchers(objective));
				tmp.Append(BuildCombatZones(objective));
				tmp.Append(BuildKillBonds(objective));
				tmp.Append(BuildCartographics(objective));
				tmp.Append(BuildMicroResourcesSold(objective));
				tmp.Append(BuildMarketBuy(objective));
				tmp.Append(BuildCargoSold(objective));

				// Trim strips the blank lines left by the last section, so the closing fence
				// follows the text directly.
				sb.Append(tmp.ToString().Trim());

				sb.Append("\n```\n");
			}
			return sb.ToString();
		}

		public override string ToString()
		{
			return "Generic Log";
		}
	}
}
