using System.Collections.Generic;

namespace MelriRia
{
	/// <summary>
	/// Frenzy progressive value: a pot that starts at SEED_TOTAL_BETS total bets and grows by
	/// GROWTH_PERCENT of every paid spin's total bet. A spin that wins the bonus also wins the pot,
	/// which then starts again from its seed at that spin's total bet.
	/// </summary>
	public class FrenzyProgressiveValuesSideExperience : ISideExperience
	{
		public const int SEED_TOTAL_BETS = 20;
		public const float GROWTH_PERCENT = 1f;

		private int m_NumberOfLines;
		private long m_ProgressiveValue = -1;
		private long m_Reward;

		public FrenzyProgressiveValuesSideExperience(int numberOfLines)
		{
			m_NumberOfLines = numberOfLines;
		}

		public void ModifyResultSetBeforeCalculation(ResultSet resultSet, long spinNumber, bool stickyWilds, bool isFreeSpin, long bet, int currentFreeSpins)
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

		public void ModifyResultSetAfterCalculation(ResultSet resultSet, long reportBet, bool stickyWilds, long winAmount, long betForBalanceChange, long totalBet)
		{
			if (resultSet.hasBonus)
			{
				m_Reward = m_ProgressiveValue;
				m_ProgressiveValue = -1;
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

		public bool hasFollowUpSpin()
		{
			return false;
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

		public ISideExperienceOdds getSideExperinceOddsParser()
		{
			return null;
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
