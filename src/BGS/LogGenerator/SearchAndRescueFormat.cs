/*
 * A public subclass that fixes GenericFormat to SearchAndRescue, adding nothing.
 */
namespace EliteBGS.BGS.LogGenerator {
    public class SearchAndRescueFormat : GenericFormat<SearchAndRescue> {
    }
}
