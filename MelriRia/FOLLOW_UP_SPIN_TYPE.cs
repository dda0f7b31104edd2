namespace MelriRia
{
	/// <summary>
	/// What the next spin is, if it is not a paid one: a scatter free spin, a side experience's respin, or none.
	/// </summary>
	public enum FOLLOW_UP_SPIN_TYPE
	{
		NONE,
		NORMAL_SPIN,
		SCATTER_SPIN,
		SIDE_EXP_SPIN,
	}
}
