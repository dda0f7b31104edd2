using System;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// What a lobby keeps between its visits, on the "LobbyPersistentData" object that outlives the
	/// lobby: the tab and each tab's scroll position, the page, and the featured machine.
	/// </summary>
	public class PandaSlotsLobbyPersistentData : MonoBehaviour
	{
		/// <summary>
		/// The tab the player left; the lobby opens on the popular tab the first time.
		/// </summary>
		public eTabType m_currentTabType = eTabType.POPULAR;

		/// <summary>
		/// The machine container's local position of every tab; each tab starts at the origin.
		/// </summary>
		public Dictionary<eTabType, Vector3> tabTypeToContainerPositionDict = new Dictionary<eTabType, Vector3>();

		public int m_currentPage = 0;

		public string featuredMachine;

		public string defaultFeaturedMachine;

		void Awake()
		{
			foreach (eTabType tabType in Enum.GetValues(typeof(eTabType)))
			{
				tabTypeToContainerPositionDict[tabType] = Vector3.zero;
			}
		}
	}
}
