/*
 * Carries one RewardFromSymbolSideExperience outcome into the result set under REWARD_FROM_SYMBOL:
 * the drawn reward, the whole reward table, the coin win and the per-line bet. m_AllRewards holds
 * a reference to the configured array itself, not a copy.
 */
using UnityEngine;
 
 
namespace MelriRia {
	public class RewardFromSymbolSideExperienceResultData : ISideExperienceResultData
	{
		public RewardFromSymbolSideExperience.RewardProperty m_Reward;
		public RewardFromSymbolSideExperience.RewardProperty[] m_AllRewards;
		public long m_WinAmount;

		public RewardFromSymbolSideExperienceResultData(RewardFromSymbolSideExperience.RewardProperty reward, RewardFromSymbolSideExperience.RewardProperty[] allRewards, long winAmount, int bet)
		{
			this.m_Reward = reward;
			this.m_AllRewards = allRewards;
			this.m_WinAmount = winAmount;
			// m_Bet is the auto-property declared further down.
			this.m_Bet = bet;
		}

		#region ISideExperienceResultData implementation

		public SideExperienceDataType type 
		{
			get
			{
				return SideExperienceDataType.REWARD_FROM_SYMBOL;
			}
		}

		public int m_Bet { get; set; }

		#endregion
	}
}
