namespace MelriRia
{
	/// <summary>
	/// Frenzy progressive value: a pot that starts at SEED_TOTAL_BETS total bets and grows by
	/// GROWTH_PERCENT of every paid spin's total bet. A spin that wins the bonus also wins the pot,
	/// which then starts again from its seed at that spin's total bet.
	/// </summary>
	public class FrenzyProgressiveValuesSideExperience : SideExperienceHooks
	{
		public const int SEED_TOTAL_BETS = 20;
		public const float GROWTH_PERCENT = 1f;

		private int m_NumberOfLines;
		private long m_ProgressiveValue = -1;

		public FrenzyProgressiveValuesSideExperience(int numberOfLines)
		{
			m_NumberOfLines = numberOfLines;
		}

		public override void ModifyResultSetBeforeCalculation(ResultSet resultSet, long spinNumber, bool stickyWilds, bool isFreeSpin, long bet, int currentFreeSpins)
		{
			long totalBet = bet * m_NumberOfLines;
			if (m_ProgressiveValue < 0)
			{
				m_ProgressiveValue = totalBet * SEED_TOTAL_BETS;
			}
			if (!isFreeSpin)
			{
				m_ProgressiveValue += (long)(totalBet * GROWTH_PERCENT / 100f);
			}
		}

		public override void ModifyResultSetAfterCalculation(ResultSet resultSet, long reportBet, bool stickyWilds, long winAmount, long betForBalanceChange, long totalBet)
		{
			if (resultSet.hasBonus)
			{
				m_Reward = m_ProgressiveValue;
				m_ProgressiveValue = -1;
			}
		}

	}
}
