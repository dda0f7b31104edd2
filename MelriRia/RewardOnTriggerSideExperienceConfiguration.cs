using System;

namespace MelriRia
{
	/// <summary>
	/// Machine settings of the reward-on-trigger experience: when a reward starts and ends, the
	/// weighted rewards, and whether the win multiplier reward stops after a respins reward.
	/// </summary>
	[Serializable]
	public class RewardOnTriggerSideExperienceConfiguration
	{
		public enum eRewardTrigger
		{
			ANYTIME,
			END_OF_RESPINS
		}

		public bool hasRewardOnTriggerSideExperience;
		public eRewardTrigger startTrigger = eRewardTrigger.ANYTIME;
		public eRewardTrigger endTrigger = eRewardTrigger.ANYTIME;
		public RewardOnTriggerSideExperience.RewardItem[] rewards = new RewardOnTriggerSideExperience.RewardItem[0];
		public bool disableMultiplierRewardAfterRespinsReward;
	}
}
