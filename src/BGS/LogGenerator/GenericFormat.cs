/*
 * Prints each log entry of the given type through its own ToString, one per line, and returns an
 * empty string when there are none.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace EliteBGS.BGS.LogGenerator {
    public class GenericFormat<Type> : LogFormatter {
        public string GenerateLog(Objective objective) {
            IEnumerable<Type> logs = objective.LogEntries.OfType<Type>();
            StringBuilder builder = new StringBuilder();

            if (logs == null || logs.Count() <= 0) {
                return "";
            }

            // Unlike the other formatters, this one adds no trailing blank line after the section.
            foreach (Type log in logs) {
                builder.AppendLine(log.ToString());
            }

            return builder.ToString();
        }
    }
}
