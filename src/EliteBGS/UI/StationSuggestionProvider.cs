/*
 * Feeds an autocomplete box with the station names of one fixed system, passing the typed text to
 * Stations as the filter.
 */
using AutoCompleteTextBox.Editors;
using EliteBGS.EDDB;
using EliteBGS.UI;
using System.Collections;
using System.Windows.Threading;

namespace EliteBGS.UI
{
	public class StationSuggestionProvider : ISuggestionProvider
	{
		private int system_id = 0;
		private EDDB.Stations stations = null;
		

		public StationSuggestionProvider(EDDB.Stations stations, int system_id)
		{
			this.system_id = system_id;
			this.stations = stations;
		}

		public IEnumerable GetSuggestions(string filter)
		{
			// Yields an empty array when the system id has no stations in the index.
			return stations.StationNamesBySystemId(system_id, filter);
		}
	}
}
