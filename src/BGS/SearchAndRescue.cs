/*
 * Wraps search and rescue hand-ins as a log entry, totalling their counts and rewards and naming
 * the item from the first wrapped entry. CompareTo returns 0 only for entries that match on
 * location, faction and item name, and ToString renders the single summary line.
 */
using System.Linq;
using EDJournal;

namespace EliteBGS.BGS {
    public class SearchAndRescue : LogEntry {
        public SearchAndRescue(SearchAndRescueEntry e) {
            Entries.Add(e);
        }

        /// <summary>
        /// Counts from all wrapped entries add up; entries with counts 2 and 3 give 5.
        /// </summary>
        public long Count {
            get {
                return Entries.OfType<SearchAndRescueEntry>().Sum(x => x.Count);
            }
        }

        public long Reward {
            get {
                return Entries.OfType<SearchAndRescueEntry>().Sum(x => x.Reward);
            }
        }

        /// <summary>
        /// First throws when Entries holds no SearchAndRescueEntry; the constructor adds one, so a
        /// freshly built instance always has a name.
        /// </summary>
        public string NameLocalised {
            get {
                return Entries.OfType<SearchAndRescueEntry>().First().NameLocalised;
            }
        }

        /// <summary>
        /// Besides system, station and faction, the item name must match, so different items at the
        /// same station stay separate; any mismatch, wrong type or null gives -1.
        /// </summary>
        public override int CompareTo(LogEntry o) {
            if (o == null || o.GetType() != typeof(SearchAndRescue)) {
                return -1;
            }

            SearchAndRescue other = o as SearchAndRescue;

            if (other.System == this.System &&
                other.Station == Station &&
                other.Faction == Faction &&
                other.NameLocalised == NameLocalised) {
                return 0;
            }

            return -1;
        }

        public override string ToString() {
            return string.Format("Contributed {0} {1} to Search and Rescue ({2})",
                Count,
                NameLocalised,
                Credits.FormatCredits(Reward)
                );
        }

        /// <summary>
        /// Like OrganicData, this entry type is marked as applying only to the controlling faction.
        /// </summary>
        public override bool OnlyControllingFaction => true;
    }
}
