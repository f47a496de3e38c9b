/*
 * Records a completed mission for the faction that gave it, together with that faction's influence
 * result.
 */
using EDJournal;
using System.Linq;

namespace EliteBGS.BGS
{
	public class MissionCompleted : LogEntry
	{
		public MissionCompleted(MissionCompletedEntry e)
		{
			Entries.Add(e);
			Faction = e.Faction;
			MissionName = e.LocalisedName ?? e.Name;
			// Takes the first influence value listed for the giving faction across all its
			// effects; with none it becomes an empty string, which ToString prints as NONE.
			Influence = e.FactionEffects
				.Where(x => x.Faction == e.Faction)
				.SelectMany(x => x.Influence)
				.Select(x => x.Influence)
				.FirstOrDefault() ?? "";
		}

		public string MissionName { get; set; }
		public string Influence { get; set; }

		public override string ToString()
		{
			return string.Format("{0}, Influence: {1}", MissionName, string.IsNullOrEmpty(Influence) ? "NONE" : Influence);
		}
	}
}
