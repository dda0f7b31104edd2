namespace MelriRia
{
	/// <summary>
	/// The player's state of one trail challenge: the score accumulated so far, the kind of the
	/// challenge, and whether a COLLECT challenge (a chest) was collected.
	/// </summary>
	public class PandaChallengeDataPack
	{
		public int accumulated;
		public ePandaTrailChallengeType challengeType = ePandaTrailChallengeType.ACCUMULATION;
		public bool wasCollected;
	}
}
