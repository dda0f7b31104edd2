namespace MelriRia
{
	/// <summary>
	/// Stage data a challenge machine hands back to the trail when the player leaves it: which
	/// milestones of the challenge were reached during the visit, so the trail can animate their
	/// stars and unlock the nodes that required the challenge.
	/// </summary>
	public class ChallengeStageResponse : IStageData
	{
		public string challengeID;
		public bool didCompleteFirstMilestone;
		public bool didCompleteSecondMilestone;
		public bool didCompleteThirdMilestone;

		public ChallengeStageResponse(string challengeID)
		{
			this.challengeID = challengeID;
		}

		public eStageDataType getStageDataType()
		{
			return eStageDataType.CHALLENGE_RESPONSE;
		}
	}
}
