namespace MelriRia
{
	/// <summary>
	/// Stage data that opens a machine with a trail challenge: what the challenge counts, the
	/// player's progress so far, its three milestones (target and reward factor), the trail it
	/// came from and an optional minimum bet.
	/// </summary>
	public class ChallengeConstructorData : IStageData
	{
		public struct ChallengeTargetMilestone
		{
			public int target;
			public float reward;
		}

		public string id;
		public eChallengeType type;
		public string title;
		public string info;

		public int accumulated;
		public ChallengeTargetMilestone[] targetMilestones = new ChallengeTargetMilestone[0];
		public OddsData.SYMBOLS symbolToCollect;

		public string lobbyTag;
		public float regularStageRewardFactor;
		/// <summary>
		/// prefabRequestTag is the stage the machine is loaded from, challengeMachineTag the
		/// machine itself.
		/// </summary>
		public string prefabRequestTag;
		public string challengeMachineTag;
		public string firstTimeExperienceScreenName;

		public bool hasMinimumBet;
		public int minimumBet;

		public ChallengeConstructorData(string id, eChallengeType type, string title, string info)
		{
			this.id = id;
			this.type = type;
			this.title = title;
			this.info = info;
		}

		public eStageDataType getStageDataType()
		{
			return eStageDataType.CHALLENGE;
		}
	}
}
