/*
 * Records a failed mission as a log entry tied to its accepted mission. It takes the faction from
 * the acceptance and prints a count and name for the report.
 */
using EDJournal;
using System.Text;

namespace EliteBGS.BGS
{
	public class MissionFailed : LogEntry
	{
		public MissionFailedEntry Failed { get; set; }
		public MissionAcceptedEntry Accepted { get; set; }

		public MissionFailed(MissionAcceptedEntry accepted)
		{
			Accepted = accepted;
			Faction = accepted.Faction;
		}

		public override int CompareTo(LogEntry other)
		{
			// Any other entry type, or a failure that differs in readable name, faction or system,
			// compares as -1; only matching failures give 0.
			if (other.GetType() != typeof(MissionFailed))
			{
				return -1;
			}

			var mission = other as MissionFailed;

			if (mission.Failed.HumanReadableName == this.Failed.HumanReadableName
				&& mission.Faction == Faction
				&& mission.System == this.System)
			{ return 0; }

			return -1;
		}

		/// <summary>
		/// One more than the number of Entries, so a failure with no Entries reports 1.
		/// </summary>
		public int Amount => Entries.Count + 1;

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();

			// Returns an empty string until both the failed and accepted entries are set.
			if (Failed is null || Accepted is null)
				return "";

			sb.AppendFormat("{0}x Mission failed: \"{1}\"",
				Amount,
				Failed.HumanReadableName ?? Failed.Name);

			return sb.ToString();
		}
	}
}
