namespace MelriRia
{
	/// <summary>
	/// The notice shown when a race ends (RaceLeaderboardScript's raceEndedPrefab); its close
	/// button removes it.
	/// </summary>
	public class RaceEndedPopupScript : RacePopupScript
	{
	}
}
