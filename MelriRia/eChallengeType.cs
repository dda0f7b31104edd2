namespace MelriRia
{
	/// <summary>
	/// What a trail challenge counts on its machine: symbols of one kind landing on the reels,
	/// coins won, spins played, coins bet, or bonus games triggered.
	/// </summary>
	public enum eChallengeType
	{
		COLLECT_SYMBOL,
		WIN_COINS,
		NUMBER_OF_SPINS,
		BET_COINS,
		TRIGGER_BONUS,
	}
}
