/*
 * Builds objectives from journal entries taken in order, tracking the current system, station and
 * controlling faction and turning relevant entries into log entries. Each log entry goes to the
 * first objective whose system, station and faction match, or to a new one, and merges there with
 * an entry that compares equal. Results not added by hand are cleared before each scan.
 */
using EDJournal;
using System;
using System.Collections.Generic;
using System.Linq;

namespace EliteBGS.BGS
{
	public class Report
	{
		public delegate void OnLogDelegate(string message);

		public event OnLogDelegate OnLog;

		public List<Objective> Objectives { get; set; } = new List<Objective>();

		/// <summary>
		/// Null and empty count as equal, and case is ignored.
		/// </summary>
		private static bool Same(string a, string b)
		{
			return string.Equals(a ?? "", b ?? "", StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>
		/// An empty objective field matches anything, e.g. an objective with only a system takes
		/// entries from every station and faction there.
		/// </summary>
		private static bool Matches(string given, string value)
		{
			return string.IsNullOrEmpty(given) || Same(given, value);
		}

		public bool AddObjective(Objective objective)
		{
			if (Objectives.Any(x => Same(x.System, objective.System) &&
				Same(x.Station, objective.Station) &&
				Same(x.Faction, objective.Faction)))
			{
				return false;
			}

			Objectives.Add(objective);
			return true;
		}

		public void Scan(PlayerJournal journal, DateTime start, DateTime end)
		{
			// Compares calendar dates only, so the start and end days are both included in full,
			// whatever their time of day.
			Scan(journal.Entries
				.Where(x => x.Timestamp.Date >= start.Date && x.Timestamp.Date <= end.Date)
				.ToList());
		}

		public void Scan(List<Entry> entries)
		{
			// A scan replaces the last one: only what the commander added stays.
			Objectives.RemoveAll(x => !x.ManuallyAdded);
			foreach (Objective objective in Objectives)
			{
				objective.LogEntries.RemoveAll(x => !x.ManuallyAdded);
			}

			var accepted = new Dictionary<long, MissionAcceptedEntry>();
			// Maps system addresses to names seen so far, so influence effects in other systems
			// can be named.
			var system_names = new Dictionary<long, string>();
			string current_system = null;
			string current_station = null;
			string controlling_faction = null;

			foreach (Entry e in entries)
			{
				var results = new List<LogEntry>();

				switch (e)
				{
					case LocationEntry location:
						current_system = location.StarSystem;
						system_names[location.SystemAddress] = location.StarSystem;
						current_station = location.Docked ? location.StationName : null;
						if (location.Docked)
							controlling_faction = location.StationFaction;
						break;
					case FSDJumpEntry jump:
						current_system = jump.StarSystem;
						system_names[jump.SystemAddress] = jump.StarSystem;
						current_station = null;
						break;
					case DockedEntry docked:
						current_system = docked.StarSystem;
						system_names[docked.SystemAddress] = docked.StarSystem;
						current_station = docked.StationName;
						controlling_faction = docked.StationFaction;
						break;
					case UndockedEntry _:
						current_station = null;
						break;
					case MissionAcceptedEntry mission_accepted:
						accepted[mission_accepted.MissionID] = mission_accepted;
						break;
					case MissionCompletedEntry completed:
						var mission = new MissionCompleted(completed);
						results.Add(mission);
						// Every other faction the mission affected gets one influence support
						// entry per listed effect; the giving faction is covered by the
						// MissionCompleted entry.
						foreach (FactionEffect effect in completed.FactionEffects.Where(x => x.Faction != completed.Faction))
						{
							foreach (InfluenceEffect influence in effect.Influence)
							{
								if (!system_names.TryGetValue(influence.SystemAddress, out string system))
									system = current_system;

								results.Add(new InfluenceSupport
								{
									Faction = effect.Faction,
									Influence = influence.Influence,
									RelevantMission = mission,
									System = system,
									Station = system == current_system ? current_station : null,
								});
							}
						}
						break;
					case MissionFailedEntry failed:
						// An acceptance before the scanned date range is not in the list, so such
						// failures are skipped.
						if (!accepted.TryGetValue(failed.MissionID, out MissionAcceptedEntry failed_accepted))
						{
							OnLog?.Invoke(string.Format("Mission \"{0}\" failed, but it was not accepted in the scanned entries: it is left out.",
								failed.HumanReadableName ?? failed.Name));
							break;
						}
						results.Add(new MissionFailed(failed_accepted) { Failed = failed });
						break;
					case CommitCrimeEntry crime:
						if (crime.CrimeType == CrimeTypes.Murder || crime.CrimeType == CrimeTypes.OnFootMurder)
							results.Add(new FoulMurder(crime) { Faction = crime.Faction });
						break;
					case RedeemVoucherEntry voucher:
						// A bounty voucher naming factions gives one entry per distinct faction,
						// each later summing its own share; otherwise the voucher's single faction
						// is used.
						if (voucher.Factions.Count > 0)
							results.AddRange(voucher.Factions.Select(x => x.Faction).Distinct().Select(x => new Vouchers(voucher) { Faction = x }));
						else
							results.Add(new Vouchers(voucher) { Faction = voucher.Faction });
						break;
					case FactionKillBondEntry bond:
						results.Add(new FactionKillBonds(bond));
						break;
					case SellExplorationDataEntry exploration:
						results.Add(new Cartographics(exploration));
						break;
					case MultiSellExplorationDataEntry multi_exploration:
						results.Add(new Cartographics(multi_exploration));
						break;
					case SellMicroResourcesEntry micro:
						results.Add(new SellMicroResources(micro));
						break;
					case MarketBuyEntry buy:
						results.Add(new BuyCargo(buy));
						break;
					case MarketSellEntry sell:
						results.Add(new SellCargo(sell));
						break;
					case SellOrganicDataEntry organic:
						results.Add(new OrganicData(organic));
						break;
					case SearchAndRescueEntry rescue:
						results.Add(new SearchAndRescue(rescue));
						break;
				}

				foreach (LogEntry result in results)
				{
					// Entries that already carry a system, such as influence support, keep their
					// own location.
					if (result.System == null)
					{
						result.System = current_system;
						result.Station = current_station;
					}

					// Trade and data sales are credited to the faction recorded at the last dock,
					// replacing any faction set before.
					if (result.OnlyControllingFaction)
						result.Faction = controlling_faction;

					Objective objective = Objectives.FirstOrDefault(x => Matches(x.System, result.System) &&
						Matches(x.Station, result.Station) &&
						Matches(x.Faction, result.Faction));
					if (objective == null)
					{
						// The new objective has no station, so it later matches entries from any
						// station in that system for that faction.
						objective = new Objective { System = result.System, Faction = result.Faction };
						Objectives.Add(objective);
					}

					// The existing entry's CompareTo decides, so types keeping the base -1 never
					// merge. On a match only the journal entry joins that group and the new log
					// entry is dropped.
					LogEntry same = objective.LogEntries.FirstOrDefault(x => x.CompareTo(result) == 0);
					if (same != null)
						same.Entries.Add(e);
					else
						objective.LogEntries.Add(result);
				}
			}
		}
	}
}
