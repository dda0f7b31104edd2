namespace MelriRia
{
	/// <summary>
	/// The stage the wild tunes bar has reached; it is kept in the player's preferences as its int
	/// value, and the fifth stage is the full bar.
	/// </summary>
	public enum eWildTunesBarState
	{
		FIRST_STATE,
		SECOND_STATE,
		THIRD_STATE,
		FOURTH_STATE,
		FIFTH_STATE
	}
}
