/*
 * Describes a combat zone win from a grade, type and count that the caller sets.
 */
namespace EliteBGS.BGS
{
	public class CombatZone : LogEntry
	{
		public string Grade { get; set; }
		public string Type { get; set; }
		public int Amount { get; set; }

		public override string ToString()
		{
			return string.Format("Won {0} {1} {2} combat zone(s)", Amount, Grade, Type);
		}
	}
}
