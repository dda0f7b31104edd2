namespace MelriRia
{
	/// <summary>
	/// Lucky call: a paid spin may be answered by a prize call that pays a number of total bets. The
	/// prize is paid through the spin's win; LuckyCallScreen shows the call to the player.
	/// </summary>
	public class LuckyCallExperience : TotalBetRewardSideExperience
	{
		private IPlayer m_Player;

		public LuckyCallExperience(IPlayer player) : base(SideExperienceDataType.LUCKY_CALL, 0.01f, 10f)
		{
			m_Player = player;
		}

		/// <summary>The spin service builds its side experiences before it gets its player and hands it on here.</summary>
		public void setPlayer(IPlayer player)
		{
			m_Player = player;
		}

		/// <summary>A rewarded spin rings the call (the screen's own prefab, not the machine's) for the prize.</summary>
		public override void ModifyResultSetAfterCalculation(ResultSet resultSet, long reportBet, bool stickyWilds, long winAmount, long betForBalanceChange, long totalBet)
		{
			base.ModifyResultSetAfterCalculation(resultSet, reportBet, stickyWilds, winAmount, betForBalanceChange, totalBet);
			if (getReward() > 0)
			{
				LuckyCallScreen.Create(getReward(), string.Empty, m_Player as Player);
			}
		}
	}
}
