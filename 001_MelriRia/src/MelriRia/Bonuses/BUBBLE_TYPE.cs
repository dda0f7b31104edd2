namespace MelriRia.Bonuses
{
	/// <summary>
	/// Kind of item in the bubble bonus: a plain bubble, a gem, a bomb that pops its neighbours, or an hourglass that freezes the timer.
	/// </summary>
	public enum BUBBLE_TYPE
	{
		BUBBLE_S,
		GEM,
		BOMB,
		FREEZE_TIME,
	}
}
