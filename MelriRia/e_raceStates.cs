namespace MelriRia
{
	/// <summary>
	/// The race connection states RaceManager moves between; FIRST_CONNECTION_STATE is the state
	/// before the first poll answers.
	/// </summary>
	public enum e_raceStates
	{
		FIRST_CONNECTION_STATE,
		CONNECTED_WITH_ACTIVE_RACE_STATE,
		CONNECTED_WITH_NO_RACE_STATE,
		NO_INTERNET_CONNECTION_STATE,
		RACE_PAUSED,
	}
}
