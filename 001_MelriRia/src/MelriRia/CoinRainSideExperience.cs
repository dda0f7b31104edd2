using System.Collections.Generic;

namespace MelriRia
{
	/// <summary>
	/// Coin rain: now and then a paid spin ends in a rain of coins worth a number of total bets. The
	/// chance per paid spin ("chance", 0..1) and the size of the rain ("totalBetMultiplier") are its
	/// odds.
	/// </summary>
	public class CoinRainSideExperience : SideExperienceHooks
	{
		private SideExperienceValueOdds m_Odds;
		private long m_Reward;

		public CoinRainSideExperience()
		{
			m_Odds = new SideExperienceValueOdds(SideExperienceDataType.COIN_RAIN, new Dictionary<string, float> { { "chance", 0.02f }, { "totalBetMultiplier", 5f } });
		}

		public override void ModifyResultSetAfterCalculation(ResultSet resultSet, long reportBet, bool stickyWilds, long winAmount, long betForBalanceChange, long totalBet)
		{
			// The reported bet is 0 on free spins and respins: only a paid spin can bring the rain.
			if (reportBet > 0 && m_Odds.roll("chance"))
			{
				m_Reward = (long)(totalBet * m_Odds.get("totalBetMultiplier"));
			}
		}

		public override bool canCompleteExperience()
		{
			return m_Reward > 0;
		}

		public override long getReward()
		{
			return m_Reward;
		}

		public override bool ShouldRecalculateBigWinsAfterCalculation(ResultSet resultSet)
		{
			return m_Reward > 0;
		}

		public override void Reset()
		{
			m_Reward = 0;
		}

		public override ISideExperienceOdds getSideExperinceOddsParser()
		{
			return m_Odds;
		}
	}
}
