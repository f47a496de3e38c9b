/*
 * Declares one operation: building Discord log text from a report.
 */
namespace EliteBGS.BGS
{
	public interface IDiscordLogGenerator
	{
		string GenerateDiscordLog(Report report);
	}
}
