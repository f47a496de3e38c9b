/*
 * Binds GenericFormat to CombatZone with no added members; internal, so assembly-only.
 */
namespace EliteBGS.BGS.LogGenerator {
    class CombatZoneFormat : GenericFormat<CombatZone> {
    }
}
