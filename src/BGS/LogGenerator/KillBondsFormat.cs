/*
 * A public subclass that fixes GenericFormat to FactionKillBonds, adding nothing.
 */
namespace EliteBGS.BGS.LogGenerator {
    public class KillBondsFormat : GenericFormat<FactionKillBonds> {
    }
}
