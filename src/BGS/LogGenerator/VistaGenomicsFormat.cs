/*
 * Binds GenericFormat to OrganicData with no added members; internal, so assembly-only.
 */
namespace EliteBGS.BGS.LogGenerator {
    class VistaGenomicsFormat : GenericFormat<OrganicData> {
    }
}
