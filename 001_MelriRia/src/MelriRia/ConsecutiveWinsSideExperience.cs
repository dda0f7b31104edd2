using System.Collections.Generic;

namespace MelriRia
{
	/// <summary>
	/// Consecutive wins: every winning spin in a row turns one more of the configured symbols wild,
	/// in the order of the configuration (one win in a row: the first symbol, two: the first two...).
	/// A spin without a win ends the streak. The streak and the symbols turned wild ride on the result
	/// data, so the machine can show the wild animation of each symbol.
	/// </summary>
	public class ConsecutiveWinsSideExperience : ISideExperience
	{
		/// <summary>The streak a spin was played with and the symbols it turned wild.</summary>
		public class ConsecutiveWinsSideExperienceResultData : ISideExperienceResultData
		{
			public int consecutiveWins;
			public List<OddsData.SYMBOLS> wildSymbols = new List<OddsData.SYMBOLS>();

			public SideExperienceDataType type
			{
				get { return SideExperienceDataType.CONSECUTIVE_WINS; }
			}
		}

		private MachineSettings m_MachineSettings;
		private List<ConsecutiveWinsSymbols> m_Symbols;
		private int m_ConsecutiveWins;

		public ConsecutiveWinsSideExperience(SpinResultsCalcualtor calculator, MachineSettings machineSettings)
		{
			m_MachineSettings = machineSettings;
			m_Symbols = machineSettings.data.sideExperiencesConfiguration.consecutiveWinsSideExperienceConfiguration.symbolsList;
		}

		public void ModifyResultSetBeforeCalculation(ResultSet resultSet, long spinNumber, bool stickyWilds, bool isFreeSpin, long bet, int currentFreeSpins)
		{
			var resultData = new ConsecutiveWinsSideExperienceResultData();
			resultData.consecutiveWins = m_ConsecutiveWins;
			for (int i = 0; i < m_ConsecutiveWins && i < m_Symbols.Count; i++)
			{
				resultData.wildSymbols.Add(m_Symbols[i].symbol);
			}
			foreach (ResultSymbolData symbol in resultSet.actualSymbolsArray.getResultSymbolsListWithinDimensions())
			{
				if (resultData.wildSymbols.Contains((OddsData.SYMBOLS)symbol.symbolIdentifier))
				{
					symbol.setSymbolDimensions(m_MachineSettings.HEIGHT_CONFIGURATION.wildDimensions);
				}
			}
			resultSet.AddSideExperienceResultData(resultData);
		}

		public void ModifyResultSetAfterCalculation(ResultSet resultSet, long reportBet, bool stickyWilds, long winAmount, long betForBalanceChange, long totalBet)
		{
			m_ConsecutiveWins = winAmount > 0 ? m_ConsecutiveWins + 1 : 0;
		}

		public void onMachineExit()
		{
			m_ConsecutiveWins = 0;
		}

		public bool hasFollowUpSpin()
		{
			return false;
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

		public void onSpinEnded(ISpinResult spinResult)
		{
		}

		public int GetAdditionalFreeSpins()
		{
			return 0;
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
