using System;

namespace MelriRia
{
	/// <summary>
	/// A trail challenge as the trail defines it: the machine it is played on, what it counts, its
	/// three targets with their reward factors, and an optional minimum bet. dataPack holds the
	/// player's progress and lobbyTag the trail it was opened from.
	/// </summary>
	[Serializable]
	public class PandaTrailChallengesData
	{
		[Serializable]
		public class TargetReward
		{
			public int target;
			public float rewardFactor;
		}

		public string id;
		public string title;
		public string info;
		public string machine;
		public eChallengeType type;
		public OddsData.SYMBOLS symbolToCollect;
		public TargetReward[] rewardPerTarget = new TargetReward[0];
		public bool hasMinBetOverride;
		public int minimumBetForChallenge;
		public PandaChallengeDataPack dataPack = new PandaChallengeDataPack();

		[NonSerialized]
		public string lobbyTag;
	}
}
