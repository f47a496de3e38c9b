/*
 * Lists failed missions, one line per entry, giving its amount, mission name and target faction,
 * followed by a blank line.
 */
using System.Linq;
using System.Text;
using EDJournal;

namespace EliteBGS.BGS.LogGenerator {
    public class FailedMissionFormat : LogFormatter {
        public string GenerateLog(Objective objective) {
            MissionFailed[] missions = objective.LogEntries.OfType<MissionFailed>().ToArray();
            StringBuilder builder = new StringBuilder();

            if (missions.Length == 0) {
                return "";
            }

            foreach (MissionFailed mission in missions) {
                MissionFailedEntry failed = mission.Failed;
                builder.AppendFormat("Failed {0} mission(s) \"{1}\" targeting {2}\n",
                    mission.Amount,
                    failed.HumanReadableName == null ? failed.Name : failed.HumanReadableName,
                    mission.Faction
                    );
            }

            builder.Append("\n");

            return builder.ToString();
        }
    }
}
