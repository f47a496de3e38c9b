/*
 * Builds the one-line report text for influence gained through a completed mission, and prints
 * NONE when the influence string is null or empty.
 */
using System.Linq;
using System.Text;

namespace EliteBGS.BGS
{
	public class InfluenceSupport : LogEntry
	{
		public string Influence { get; set; }
		public MissionCompleted RelevantMission { get; set; }

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();

			sb.AppendFormat("Influence gained from \"{0}\": \"{1}\"",
				RelevantMission.MissionName,
				string.IsNullOrEmpty(Influence)?"NONE":Influence);

			return sb.ToString();

		}
	}
}
