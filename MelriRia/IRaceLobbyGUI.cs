using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// A lobby GUI that shows the race: it keeps the race leaderboard the lobby created and shows
	/// the no-race and no-connection states.
	/// </summary>
	public interface IRaceLobbyGUI
	{
		GameObject raceLeaderboard { get; set; }

		void showRaceNotActive();

		void showRaceNoConnection();
	}
}
