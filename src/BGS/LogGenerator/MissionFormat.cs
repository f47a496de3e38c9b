/*
 * Groups completed missions by name and then by influence value, counting each combination, and
 * appends influence support entries. It ends with a total, where every mission and support entry
 * contributes the length of its influence string. The section is trimmed, so its spacing is set by
 * the caller.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace EliteBGS.BGS.LogGenerator {
    public class MissionFormat : LogFormatter {
        public string GenerateLog(Objective objective) {
            // Maps mission name to a map from influence string to the number of missions that had
            // that value.
            Dictionary<string, Dictionary<string, int>> collated = new Dictionary<string, Dictionary<string, int>>();
            StringBuilder output = new StringBuilder();
            int totalInfluence = 0;

            IEnumerable<MissionCompleted> missions = objective.LogEntries.OfType<MissionCompleted>();

            if (missions == null) {
                return "";
            }

            foreach (MissionCompleted mission in missions) {
                if (!collated.ContainsKey(mission.MissionName)) {
                    collated[mission.MissionName] = new Dictionary<string, int>();
                }
                if (!collated[mission.MissionName].ContainsKey(mission.Influence)) {
                    collated[mission.MissionName][mission.Influence] = 0;
                }

                ++collated[mission.MissionName][mission.Influence];

                // The total counts characters, not missions: one mission with a three-character
                // influence value adds 3.
                totalInfluence += mission.Influence.Length;
            }

            foreach (KeyValuePair<string, Dictionary<string, int>> mission in collated) {
                if (objective.Faction != null) {
                    output.AppendFormat("{0} for {1}\n", mission.Key, objective.Faction);
                } else {
                    output.AppendFormat("{0}\n", mission.Key);
                }
                output.Append("(");
                // Shorter influence strings are listed first, giving lines like "(Inf+ x2, Inf++
                // x1)".
                foreach (KeyValuePair<string, int> influence in mission.Value.OrderBy(x => x.Key.Length)) {
                    output.AppendFormat("Inf{0} x{1}, ", influence.Key, influence.Value);
                }
                // This strips the trailing ", "; each name entry was created together with at
                // least one influence count, so there is always something to remove.
                output.Remove(output.Length - 2, 2);
                output.Append(")\n\n");
            }

            IEnumerable<InfluenceSupport> support = objective.LogEntries.OfType<InfluenceSupport>();
            foreach (InfluenceSupport inf in support) {
                output.Append(inf.ToString());
                output.Append("\n");
                totalInfluence += inf.Influence.Length;
            }

            if (support.Count() > 0) {
                output.Append("\n");
            }

            // When there are no missions and no support entries, nothing is appended and the
            // result trims to an empty string.
            if (totalInfluence > 0) {
                output.AppendFormat("Total Influence: {0}", totalInfluence);
            }

            return output.ToString().Trim();
        }
    }
}
