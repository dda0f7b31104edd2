namespace MelriRia
{
	/// <summary>
	/// Kind of timed challenge: none, collect a symbol, play a number of spins, land five of a
	/// kind, or fill the reels (blackout).
	/// </summary>
	public enum eTimedChallengeType
	{
		NONE,
		COLLECT_SYMBOL,
		NUMBER_OF_SPINS,
		FIVE_OF_A_KIND,
		BLACKOUT
	}
}
