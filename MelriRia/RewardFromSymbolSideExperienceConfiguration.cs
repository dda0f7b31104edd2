using System;

namespace MelriRia
{
	/// <summary>
	/// Machine settings of the reward-from-symbol experience: the symbol to collect, how many must
	/// appear, and the weighted rewards.
	/// </summary>
	[Serializable]
	public class RewardFromSymbolSideExperienceConfiguration
	{
		public bool hasRewardFromSymbolSideExperience;
		public string symbolToCollectItemIdentifier;
		public int minimumSymbolAppearance;
		public RewardFromSymbolSideExperience.RewardProperty[] rewards = new RewardFromSymbolSideExperience.RewardProperty[0];
	}
}
