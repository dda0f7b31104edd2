namespace MelriRia.Bonuses
{
	/// <summary>
	/// Kind of item in the bubble bonus: a plain bubble, a gem, a bomb that pops its neighbours, or an hourglass that freezes the timer.
	/// The value is what popping the item pays: the bonus adds (int)bubbleType to its score and the rising text shows "+" and it.
	/// Bombs and hourglasses pop without paying.
	/// </summary>
	public enum BUBBLE_TYPE
	{
		BUBBLE_S = 1,
		GEM = 10,
		BOMB = 11,
		FREEZE_TIME = 12,
	}
}
