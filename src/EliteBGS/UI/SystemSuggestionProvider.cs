/*
 * Feeds an autocomplete box with system names that match the typed text; Data lets the backing
 * system list be replaced after construction.
 */
using AutoCompleteTextBox.Editors;
using EliteBGS.EDDB;
using System.Collections;


namespace EliteBGS.UI
{
	public class SystemSuggestionProvider : ISuggestionProvider
	{
		private PopulatedSystems systems = null;

		public SystemSuggestionProvider(PopulatedSystems systems)
		{
			this.systems = systems;
		}

		public PopulatedSystems Data { get => systems; set => systems = value; }

		public IEnumerable GetSuggestions(string filter)
		{
			return systems.SystemNamesByFilter(filter);
		}
	}
}
