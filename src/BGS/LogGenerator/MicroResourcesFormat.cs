/*
 * Totals micro resource sales into one credits line, and stays empty when the sum is zero or
 * negative.
 */
using System.Collections.Generic;
using System.Linq;
using EDJournal;

namespace EliteBGS.BGS.LogGenerator {
    public class MicroResourcesFormat : LogFormatter {
        public string GenerateLog(Objective objective) {
            IEnumerable<SellMicroResources> entries = objective.LogEntries.OfType<SellMicroResources>();
            long sum = entries.Sum(x => x.TotalSum);

            if (entries == null || entries.Count() <= 0 || sum <= 0) {
                return "";
            }

            return string.Format("Sold {0} worth of Micro Resources\n",
                                 Credits.FormatCredits(sum));
        }
    }
}
