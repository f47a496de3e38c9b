/*
 * Log generator variant whose display name is a fixed label.
 */
namespace EliteBGS.BGS
{
	public class WelvetraDiscordLog : DiscordLogGenerator
	{
		public override string ToString()
		{
			return "Welvetra Log";
		}
	}
}
