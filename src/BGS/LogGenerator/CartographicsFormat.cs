/*
 * Reports universal cartographics sales as one summary line, counting each entry as a page and
 * summing their values.
 */
using System.Collections.Generic;
using System.Linq;
using EDJournal;

namespace EliteBGS.BGS.LogGenerator {
    public class CartographicsFormat : LogFormatter {
        public string GenerateLog(Objective objective) {
            IEnumerable<Cartographics> sold = objective.LogEntries.OfType<Cartographics>();
            int pages = sold.Count();
            long sum = sold.Sum(x => x.TotalSum);

            // Nothing is printed when there are no entries or when the summed value is zero or
            // negative.
            if (pages <= 0 || sum <= 0) {
                return "";
            }

            return string.Format("Sold {0} page(s) worth of universal cartographics\n" +
                                 "(Total value: {1})\n\n",
                                 pages,
                                 Credits.FormatCredits(sum)
                                 );
        }
    }
}
