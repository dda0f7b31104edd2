namespace MelriRia
{
	/// <summary>
	/// How a machine spins: plain reels, classic, video slots, cascading reels, or several machines at once (composite).
	/// </summary>
	public enum MachineType
	{
		SIMPLE,
		CLASSIC,
		VIDEO_SLOTS,
		CASCADE,
		COMPOSITE,
	}
}
