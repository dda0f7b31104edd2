using System;
using System.Collections.Generic;

namespace MelriRia
{
	/// <summary>
	/// The component of a lobby that says which machines each lobby tab lists (all, favorites,
	/// popular, race, recent) and how the tab's buttons are grouped into blocks.
	/// </summary>
	public interface ITabProvider
	{
		/// <summary>
		/// raceManager is null when the lobby has no race.
		/// </summary>
		void setupTabProvider(RaceManager raceManager, LobbyPlayerPreferencesData playerPreferencesData);

		/// <summary>
		/// Replaces the popular list kept in the player preferences (after an app update).
		/// </summary>
		void overridePrefsPopularMachines();

		void fetchPopularMachines(Player player, Action onSuccess, Action onFailure);

		List<string> getMachinesListForTab(eTabType tabType);

		List<int> getBlockSizesForTab(eTabType tabType);

		string[] getCompetitionMachines();

		void setCompetitionMachinesManually(List<string> competitionMachines);
	}
}
