/*
 * Contract for one section of an objective's log; empty text means skip.
 */
namespace EliteBGS.BGS.LogGenerator {
    public interface LogFormatter {
        string GenerateLog(Objective objective);
    }
}
