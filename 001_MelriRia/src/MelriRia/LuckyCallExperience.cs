using System.Collections.Generic;

namespace MelriRia
{
	/// <summary>
	/// Lucky call: a paid spin may be answered by a prize call (LuckyCallScreen shows it) that pays a
	/// number of total bets. The chance per paid spin ("chance", 0..1) and the prize
	/// ("totalBetMultiplier") are its odds.
	/// </summary>
	public class LuckyCallExperience : SideExperienceHooks
	{
		private SideExperienceValueOdds m_Odds;
		private long m_Reward;

		/// <summary>The spin service passes its player, which is still unset while the service is built; the prize is paid through the spin's win.</summary>
		public LuckyCallExperience(IPlayer player)
		{
			m_Odds = new SideExperienceValueOdds(SideExperienceDataType.LUCKY_CALL, new Dictionary<string, float> { { "chance", 0.01f }, { "totalBetMultiplier", 10f } });
		}

		public override void ModifyResultSetAfterCalculation(ResultSet resultSet, long reportBet, bool stickyWilds, long winAmount, long betForBalanceChange, long totalBet)
		{
			// Only a paid spin (reported bet above 0) can ring.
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
