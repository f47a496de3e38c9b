/*
 * A public subclass that fixes GenericFormat to FoulMurder, adding nothing.
 */
namespace EliteBGS.BGS.LogGenerator {
    public class MurderFormat : GenericFormat<FoulMurder> {
    }
}
