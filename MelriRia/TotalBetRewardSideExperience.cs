using System.Collections.Generic;

namespace MelriRia
{
	/// <summary>
	/// A side experience that now and then rewards a paid spin with a number of total bets. The chance
	/// per paid spin ("chance", 0..1) and the reward ("totalBetMultiplier") are its odds.
	/// </summary>
	public abstract class TotalBetRewardSideExperience : SideExperienceHooks
	{
		private SideExperienceValueOdds m_Odds;

		protected TotalBetRewardSideExperience(SideExperienceDataType type, float chance, float totalBetMultiplier)
		{
			m_Odds = new SideExperienceValueOdds(type, new Dictionary<string, float> { { "chance", chance }, { "totalBetMultiplier", totalBetMultiplier } });
		}

		public override void ModifyResultSetAfterCalculation(ResultSet resultSet, long reportBet, bool stickyWilds, long winAmount, long betForBalanceChange, long totalBet)
		{
			// The reported bet is 0 on free spins and respins: only a paid spin can be rewarded.
			if (reportBet > 0 && m_Odds.roll("chance"))
			{
				m_Reward = (long)(totalBet * m_Odds.get("totalBetMultiplier"));
			}
		}

		public override ISideExperienceOdds getSideExperinceOddsParser()
		{
			return m_Odds;
		}
	}
}
