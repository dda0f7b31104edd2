namespace MelriRia
{
	/// <summary>
	/// Jackpot kind; progressive tiers and quick-hit counts are ranked by value, so a higher value replaces a lower one.
	/// </summary>
	public enum eJackpotType
	{
		REGULAR = 0,
		BRONZE = 1,
		SILVER = 2,
		GOLD = 3,
		QUICK_HIT_JACKPOT_3 = 4,
		QUICK_HIT_JACKPOT_4 = 5,
		QUICK_HIT_JACKPOT_5 = 6,
		QUICK_HIT_JACKPOT_6 = 7,
		QUICK_HIT_JACKPOT_7 = 8,
		QUICK_HIT_JACKPOT_8 = 9,
		QUICK_HIT_JACKPOT_9 = 10,
	}
}
