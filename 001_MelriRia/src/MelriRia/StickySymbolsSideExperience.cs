using System.Collections.Generic;

namespace MelriRia
{
	/// <summary>
	/// Sticky symbols: wilds that land become sticky and give respins (STICKY_RESPINS). The sticky
	/// wilds stay where they are during the respins, and every wild a respin lands sticks too and
	/// starts the count again. Each sticky cell carries StickySymbolsSideExperienceSymbolData
	/// (shouldBecomeSticky on the spin it landed, shouldEndExperience on the last respin, which also
	/// carries the line win gathered over the round); the result data tells the respins left.
	/// </summary>
	public class StickySymbolsSideExperience : ISideExperience
	{
		/// <summary>Respins given by the wilds that start the experience or land during it.</summary>
		public const int STICKY_RESPINS = 2;

		private MachineSettings m_MachineSettings;
		private bool[][] m_Sticky;
		private int m_RespinsLeft;
		private bool m_Running;
		private long m_AccumulatedLineWin;
		private List<StickySymbolsSideExperienceSymbolData> m_SpinData = new List<StickySymbolsSideExperienceSymbolData>();
		private StickySymbolResultData m_ResultData;

		public StickySymbolsSideExperience(MachineSettings machineSettings, SpinResultsCalcualtor calculator)
		{
			m_MachineSettings = machineSettings;
		}

		public void ModifyResultSetBeforeCalculation(ResultSet resultSet, long spinNumber, bool stickyWilds, bool isFreeSpin, long bet, int currentFreeSpins)
		{
			m_SpinData.Clear();
			m_ResultData = null;
			ResultSymbolData[][] symbols = resultSet.actualSymbolsArray.getResultSymbolsWithinDimensions();
			bool isRespin = m_RespinsLeft > 0;
			if (isRespin)
			{
				m_RespinsLeft--;
			}
			else
			{
				m_Sticky = new bool[symbols.Length][];
				m_AccumulatedLineWin = 0;
			}

			bool newSticky = false;
			for (int column = 0; column < symbols.Length; column++)
			{
				if (symbols[column] == null)
				{
					continue;
				}
				if (m_Sticky[column] == null)
				{
					m_Sticky[column] = new bool[symbols[column].Length];
				}
				for (int row = 0; row < symbols[column].Length; row++)
				{
					ResultSymbolData symbol = symbols[column][row];
					bool wasSticky = m_Sticky[column][row];
					if (wasSticky)
					{
						symbol.setSymbolDimensions(m_MachineSettings.HEIGHT_CONFIGURATION.wildDimensions);
					}
					else if (symbol.symbolIdentifier == (int)OddsData.SYMBOLS.WILD)
					{
						m_Sticky[column][row] = true;
						newSticky = true;
					}
					else
					{
						continue;
					}
					var data = new StickySymbolsSideExperienceSymbolData(!wasSticky, symbol.itemIdentifier, symbol.symbolIdentifier, false, false, row, column, false);
					symbol.AddSideExperienceData(data);
					m_SpinData.Add(data);
				}
			}

			if (newSticky)
			{
				m_RespinsLeft = STICKY_RESPINS;
			}
			m_Running = m_SpinData.Count > 0;
			if (!m_Running)
			{
				return;
			}
			bool lastSpin = m_RespinsLeft == 0;
			foreach (var data in m_SpinData)
			{
				data.shouldEndExperience = lastSpin;
			}
			resultSet.setRespinForResultSet(m_RespinsLeft);
			m_ResultData = new StickySymbolResultData(m_RespinsLeft, lastSpin, 0);
			resultSet.AddSideExperienceResultData(m_ResultData);
		}

		public void ModifyResultSetAfterCalculation(ResultSet resultSet, long reportBet, bool stickyWilds, long winAmount, long betForBalanceChange, long totalBet)
		{
			if (!m_Running || m_ResultData == null)
			{
				return;
			}
			m_AccumulatedLineWin += winAmount;
			m_ResultData.accumulatedLineWin = m_AccumulatedLineWin;
			foreach (var data in m_SpinData)
			{
				data.accumulatedExperienceWin = m_AccumulatedLineWin;
				if (m_ResultData.lastSpin)
				{
					data.winAmount = m_AccumulatedLineWin;
				}
			}
		}

		public bool hasFollowUpSpin()
		{
			return m_RespinsLeft > 0;
		}

		public void onMachineExit()
		{
			m_RespinsLeft = 0;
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
