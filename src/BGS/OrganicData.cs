/*
 * Wraps organic data sales as a log entry, sums their value and renders them as one "sold to Vista
 * Genomics" line.
 */
using System.Linq;
using EDJournal;

namespace EliteBGS.BGS {
    public class OrganicData : LogEntry {
        public OrganicData(SellOrganicDataEntry e) {
            Entries.Add(e);
        }

        /// <summary>
        /// Sums every organic data sale held in Entries, including any added after construction.
        /// </summary>
        public long TotalValue {
            get {
                return Entries.OfType<SellOrganicDataEntry>().Sum(x => x.TotalValue);
            }
        }

        /// <summary>
        /// This acts as an equality test rather than an ordering: 0 means another OrganicData entry
        /// with the same faction, system and station, and every other case, including null, returns
        /// -1.
        /// </summary>
        public override int CompareTo(LogEntry other) {
            if (other == null || other.GetType() != typeof(OrganicData)) {
                return -1;
            }

            if (other.Faction == Faction &&
                other.System == this.System &&
                other.Station == Station) {
                return 0;
            }

            return -1;
        }

        public override string ToString() {
            return string.Format("Sold {0} worth of organic data to Vista Genomics",
                Credits.FormatCredits(TotalValue)
                );
        }

        /// <summary>
        /// This entry type is marked as applying only to the controlling faction.
        /// </summary>
        public override bool OnlyControllingFaction => true;
    }
}
