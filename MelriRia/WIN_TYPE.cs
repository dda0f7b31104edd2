namespace MelriRia
{
	/// <summary>
	/// Kind of win the machine displays, one per IWin implementation.
	/// </summary>
	public enum WIN_TYPE
	{
		LINE,
		SCATTER,
		BONUS,
		JACKPOT,
		FLYING_SACK,
		MYSTERY_BOX,
		BIG_WIN,
		LEVEL_UP,
		SIDE_EXPERIENCE,
	}
}
