using System;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// The Panda lobby's tab provider, on the lobby's own object. ALL lists the game's machines
	/// (the configured bundles of machine type, in their order); FAVORITES and RECENT are the
	/// player's; POPULAR is the list the server last gave (getpopularmachines.php), kept in the
	/// player's preferences, or the ALL order while there is none; RACE lists the race's machines.
	/// Each machine's button fills one block.
	/// </summary>
	public class PandaSlotsTabProvider : MonoBehaviour, ITabProvider
	{
		private const string POPULAR_MACHINES_REQUEST = "getpopularmachines.php";
		private const int MACHINE_BLOCK_SIZE = 1;

		private RaceManager m_RaceManager;
		private LobbyPlayerPreferencesData m_Preferences;
		private List<string> m_CompetitionMachines;

		public void setupTabProvider(RaceManager raceManager, LobbyPlayerPreferencesData playerPreferencesData)
		{
			m_RaceManager = raceManager;
			m_Preferences = playerPreferencesData;
		}

		/// <summary>
		/// The popular list starts again from the machines of this version, in their order.
		/// </summary>
		public void overridePrefsPopularMachines()
		{
			m_Preferences.setPopularMachines(getAllMachines());
		}

		/// <summary>
		/// The answer needs success true and a "machines" array; only the machines this game has
		/// are kept, and an answer with none of them changes nothing and counts as a failure.
		/// </summary>
		public void fetchPopularMachines(Player player, Action onSuccess, Action onFailure)
		{
			ServerRequest request = Reporter.getStandardServerRequest(player);
			request.sendRequest(POPULAR_MACHINES_REQUEST, (response) =>
			{
				JSONObject json = new JSONObject(response.text, false);
				string[] machines;
				if (!json || !json.hasFieldOfType("success", JSONObject.Type.BOOL) || !json.GetField("success").b ||
					!json.GetStringArraySafe(out machines, "machines"))
				{
					onFailure();
					return;
				}
				List<string> popularMachines = new List<string>(machines).FindAll(getAllMachines().Contains);
				if (popularMachines.Count == 0)
				{
					onFailure();
					return;
				}
				m_Preferences.setPopularMachines(popularMachines);
				onSuccess();
			}, (response) => { onFailure(); });
		}

		public List<string> getMachinesListForTab(eTabType tabType)
		{
			switch (tabType)
			{
				case eTabType.FAVORITES:
					return m_Preferences.getFavoriteMachines();
				case eTabType.RECENT:
					return m_Preferences.getRecentMachinesPlayed();
				case eTabType.RACE:
					string[] competitionMachines = getCompetitionMachines();
					return competitionMachines != null ? new List<string>(competitionMachines) : new List<string>();
				case eTabType.POPULAR:
					List<string> popularMachines = m_Preferences.getPopularMachines();
					return popularMachines.Count > 0 ? popularMachines : getAllMachines();
				default:
					return getAllMachines();
			}
		}

		public List<int> getBlockSizesForTab(eTabType tabType)
		{
			return getMachinesListForTab(tabType).ConvertAll(machine => MACHINE_BLOCK_SIZE);
		}

		/// <summary>
		/// The machines set by hand, else those of the race while one runs; null without a race.
		/// </summary>
		public string[] getCompetitionMachines()
		{
			if (m_CompetitionMachines != null)
			{
				return m_CompetitionMachines.ToArray();
			}
			return m_RaceManager != null && m_RaceManager.isRaceEnabled && m_RaceManager.raceMachines != null ? m_RaceManager.raceMachines.ToArray() : null;
		}

		public void setCompetitionMachinesManually(List<string> competitionMachines)
		{
			m_CompetitionMachines = new List<string>(competitionMachines);
		}

		private static List<string> getAllMachines()
		{
			List<string> machines = new List<string>();
			foreach (AssetBundleConfiguration bundle in GameConfig.data.ASSET_BUNDLE_CONFIGURATIONS)
			{
				if (bundle.assetBundleType == AssetBundleType.Machine)
				{
					machines.Add(bundle.name);
				}
			}
			return machines;
		}
	}
}
