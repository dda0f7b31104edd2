namespace MelriRia
{
	/// <summary>
	/// A reel to stop, by its index from the left (REEL_1 is index 0), or All reels at once.
	/// </summary>
	public enum eReel
	{
		All = -1,
		REEL_1 = 0,
		REEL_2 = 1,
		REEL_3 = 2,
		REEL_4 = 3,
		REEL_5 = 4,
	}
}
