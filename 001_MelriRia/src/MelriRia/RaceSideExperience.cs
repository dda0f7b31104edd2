using System.Collections.Generic;

namespace MelriRia
{
	/// <summary>
	/// Race: while a race runs, every spin played at a bet the race accepts (between its minimal and
	/// maximal race bet, a maximum of 0 meaning no cap) adds its total bet and its win to the race's
	/// totals and its win to the player's race score. The race reports them every few spins.
	/// </summary>
	public class RaceSideExperience : ISideExperience
	{
		private RaceManager m_RaceManager;

		public RaceSideExperience(MachineSettings machineSettings, SpinResultsCalcualtor calculator, RaceManager raceManager)
		{
			m_RaceManager = raceManager;
		}

		public void onSpinEnded(ISpinResult spinResult)
		{
			if (m_RaceManager == null || !m_RaceManager.isRaceEnabled)
			{
				return;
			}
			long bet = spinResult.bet;
			if (bet < m_RaceManager.minimalRaceBet || (m_RaceManager.maximalRaceBet > 0 && bet > m_RaceManager.maximalRaceBet))
			{
				return;
			}
			// Free spins and respins were paid by the spin that won them: only their wins count.
			if (!spinResult.isFreeSpin)
			{
				m_RaceManager.totalBetProperty += spinResult.getTotalBet();
			}
			m_RaceManager.totalWinsProperty += spinResult.winAmount;
			m_RaceManager.score += spinResult.winAmount;
			m_RaceManager.tryToReportOnInterval();
		}

		public bool hasFollowUpSpin()
		{
			return false;
		}

		public void ModifyResultSetBeforeCalculation(ResultSet resultSet, long spinNumber, bool stickyWilds, bool isFreeSpin, long bet, int currentFreeSpins)
		{
		}

		public void ModifyResultSetAfterCalculation(ResultSet resultSet, long reportBet, bool stickyWilds, long winAmount, long betForBalanceChange, long totalBet)
		{
		}

		public bool shouldRewardBonus(ResultSet resultSet)
		{
			return false;
		}

		public bool canCompleteExperience()
		{
			return false;
		}

		public bool canCompleteExperienceInCascade()
		{
			return false;
		}

		public long getReward()
		{
			return 0;
		}

		public void ModifyOddsData(List<OddsData> oddsData, bool inFreeSpins = false)
		{
		}

		public void SetOddsData(List<OddsData> oddsData)
		{
		}

		public void Reset()
		{
		}

		public void OnBeforeResultSetOddsGeneration()
		{
		}

		public void ModifyWinningSymbolsCombinationWinsAfterCalculation(List<WinningSymbolsCombination> lineWins, List<WinningSymbolsCombination> specialWins)
		{
		}

		public bool ShouldRecalculateBigWinsAfterCalculation(ResultSet resultSet)
		{
			return false;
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
