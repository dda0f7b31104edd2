using System;

namespace MelriRia
{
	/// <summary>
	/// Machine settings of the hot road experience: the bar collection target, the free spins of
	/// the bonus and of the super bonus, and the weighted rewards.
	/// </summary>
	[Serializable]
	public class HotRoadExperienceConfigutarions
	{
		public bool HasHotRoadExperience;
		public int BarCollectionTarget;
		public int BaseBonusFreeSpins;
		public int BaseSuperBonusFreeSpins;
		public RewardFromSymbolSideExperience.RewardProperty[] rewards = new RewardFromSymbolSideExperience.RewardProperty[0];
	}
}
