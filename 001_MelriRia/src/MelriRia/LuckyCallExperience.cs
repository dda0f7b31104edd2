using System.Collections.Generic;

namespace MelriRia
{
	/// <summary>
	/// Lucky call: a paid spin may be answered by a prize call (LuckyCallScreen shows it) that pays a
	/// number of total bets. The chance per paid spin ("chance", 0..1) and the prize
	/// ("totalBetMultiplier") are its odds.
	/// </summary>
	public class LuckyCallExperience : ISideExperience
	{
		private SideExperienceValueOdds m_Odds;
		private long m_Reward;

		/// <summary>The spin service passes its player, which is still unset while the service is built; the prize is paid through the spin's win.</summary>
		public LuckyCallExperience(IPlayer player)
		{
			m_Odds = new SideExperienceValueOdds(SideExperienceDataType.LUCKY_CALL, new Dictionary<string, float> { { "chance", 0.01f }, { "totalBetMultiplier", 10f } });
		}

		public void ModifyResultSetAfterCalculation(ResultSet resultSet, long reportBet, bool stickyWilds, long winAmount, long betForBalanceChange, long totalBet)
		{
			// Only a paid spin (reported bet above 0) can ring.
			if (reportBet > 0 && m_Odds.roll("chance"))
			{
				m_Reward = (long)(totalBet * m_Odds.get("totalBetMultiplier"));
			}
		}

		public bool canCompleteExperience()
		{
			return m_Reward > 0;
		}

		public long getReward()
		{
			return m_Reward;
		}

		public bool ShouldRecalculateBigWinsAfterCalculation(ResultSet resultSet)
		{
			return m_Reward > 0;
		}

		public void Reset()
		{
			m_Reward = 0;
		}

		public ISideExperienceOdds getSideExperinceOddsParser()
		{
			return m_Odds;
		}

		public bool hasFollowUpSpin()
		{
			return false;
		}

		public void ModifyResultSetBeforeCalculation(ResultSet resultSet, long spinNumber, bool stickyWilds, bool isFreeSpin, long bet, int currentFreeSpins)
		{
		}

		public bool shouldRewardBonus(ResultSet resultSet)
		{
			return false;
		}

		public bool canCompleteExperienceInCascade()
		{
			return false;
		}

		public void ModifyOddsData(List<OddsData> oddsData, bool inFreeSpins = false)
		{
		}

		public void SetOddsData(List<OddsData> oddsData)
		{
		}

		public void OnBeforeResultSetOddsGeneration()
		{
		}

		public void ModifyWinningSymbolsCombinationWinsAfterCalculation(List<WinningSymbolsCombination> lineWins, List<WinningSymbolsCombination> specialWins)
		{
		}

		public void ModifyResultSetAfterCascade(ResultSet resultSet, List<ResultSymbolData> cascadedSymbols)
		{
		}

		public void ModifyResultBeforeCascadeCalculation(ResultSet resultSet, long betInCoins, List<ResultSymbolData> cascadedSymbols)
		{
		}

		public bool shouldRewardScatter(ResultSet resultSet)
		{
			return false;
		}

		public void addSideExperienceInitialData(ResultSet resultSet)
		{
		}

		public void OnAddedFreeSpins(int freeSpins)
		{
		}

		public void OnAddFlyingSackToSpinResult(ISpinResult spinResult)
		{
		}

		public void OnAddBonusToSpinResult(ISpinResult spinResult)
		{
		}

		public void onSpinEnded(ISpinResult spinResult)
		{
		}

		public int GetAdditionalFreeSpins()
		{
			return 0;
		}

		public void onMachineExit()
		{
		}

		public void onApplicationPause(bool isApplicationPaused)
		{
		}

		public void onGambleEnd(long gambleWin, long gambleBet)
		{
		}

		public bool shouldChangeBet(long bet, FOLLOW_UP_SPIN_TYPE followUpSpinType)
		{
			return false;
		}

		public long getNewBet(long bet)
		{
			return bet;
		}

		public bool shoudUseAverageBetNextSpin()
		{
			return false;
		}

		public long getAverageBetForNextSpin()
		{
			return 0;
		}

		public void setCompositeActiveMachines(int[] activeMachinesIDs)
		{
		}
	}
}
