namespace MelriRia
{
	/// <summary>
	/// ACCUMULATION challenges are played up to their targets; COLLECT challenges (the chests) only
	/// need to be collected.
	/// </summary>
	public enum ePandaTrailChallengeType
	{
		ACCUMULATION,
		COLLECT,
	}
}
