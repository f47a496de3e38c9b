/*
 * Writes a block per voucher entry giving its type, faction and total value, separated by blank
 * lines.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using EDJournal;

namespace EliteBGS.BGS.LogGenerator {
    public class VoucherFormat : LogFormatter {
        public string GenerateLog(Objective objective) {
            StringBuilder builder = new StringBuilder();
            IEnumerable<Vouchers> vouchers = objective.LogEntries.OfType<Vouchers>();

            if (vouchers == null || vouchers.Count() <= 0) {
                return "";
            }

            foreach (Vouchers v in vouchers) {
                builder.AppendFormat("Handed in {0} vouchers for {1}\n", v.Type, v.Faction);
                builder.AppendFormat("(Total value: {0})\n", Credits.FormatCredits(v.TotalSum));
                builder.AppendFormat("\n");
            }

            // Trim drops the blank line after the last block, so blank lines appear only between
            // entries.
            return builder.ToString().Trim();
        }
    }
}
