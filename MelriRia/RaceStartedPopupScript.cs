namespace MelriRia
{
	/// <summary>
	/// The notice shown when a race starts (RaceLeaderboardScript's raceStartPrefab); its close
	/// button removes it.
	/// </summary>
	public class RaceStartedPopupScript : RacePopupScript
	{
	}
}
