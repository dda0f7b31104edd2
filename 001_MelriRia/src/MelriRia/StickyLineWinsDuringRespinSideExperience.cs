using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// Sticky line wins during respin: a spin that meets the trigger of the configuration (any line
	/// win, or a wild in the middle cell of the reels together with a line win) gives one respin, in
	/// which the symbols of its winning lines stay where they are and the other cells spin again.
	/// </summary>
	public class StickyLineWinsDuringRespinSideExperience : ISideExperience
	{
		private MachineSettings m_MachineSettings;
		private StickyLineWinsDuringRespinSideExperienceConfiguration m_Configuration;
		private List<Vector2> m_WinningCells = new List<Vector2>();
		private Dictionary<Vector2, string> m_StickyCells = new Dictionary<Vector2, string>();
		private bool m_IsRespin;
		private bool m_RespinPending;

		public StickyLineWinsDuringRespinSideExperience(MachineSettings machineSettings, SpinResultsCalcualtor calculator, StickyLineWinsDuringRespinSideExperienceConfiguration configuration)
		{
			m_MachineSettings = machineSettings;
			m_Configuration = configuration;
		}

		public void ModifyResultSetBeforeCalculation(ResultSet resultSet, long spinNumber, bool stickyWilds, bool isFreeSpin, long bet, int currentFreeSpins)
		{
			m_WinningCells.Clear();
			m_IsRespin = m_RespinPending;
			m_RespinPending = false;
			if (!m_IsRespin)
			{
				m_StickyCells.Clear();
				return;
			}
			foreach (KeyValuePair<Vector2, string> cell in m_StickyCells)
			{
				resultSet.actualSymbols[(int)cell.Key.x][(int)cell.Key.y].setSymbolDimensions(m_MachineSettings.HEIGHT_CONFIGURATION.getSymbolDimensionByItemId(cell.Value));
			}
		}

		public void ModifyWinningSymbolsCombinationWinsAfterCalculation(List<WinningSymbolsCombination> lineWins, List<WinningSymbolsCombination> specialWins)
		{
			foreach (WinningSymbolsCombination lineWin in lineWins)
			{
				m_WinningCells.AddRange(lineWin.winningSymbols);
			}
		}

		public void ModifyResultSetAfterCalculation(ResultSet resultSet, long reportBet, bool stickyWilds, long winAmount, long betForBalanceChange, long totalBet)
		{
			// A respin does not give another one.
			if (m_IsRespin || m_WinningCells.Count == 0)
			{
				return;
			}
			if (m_Configuration.Trigger == StickyLineWinsDuringRespinSideExperienceConfiguration.eStickyLineWinsTrigger.WILD_IN_THE_MIDDLE)
			{
				ResultSymbolData[][] symbols = resultSet.actualSymbolsArray.getResultSymbolsWithinDimensions();
				ResultSymbolData middle = symbols[symbols.Length / 2][symbols[0].Length / 2];
				if (middle.symbolIdentifier != (int)OddsData.SYMBOLS.WILD)
				{
					return;
				}
			}
			foreach (Vector2 cell in m_WinningCells)
			{
				m_StickyCells[cell] = resultSet.actualSymbols[(int)cell.x][(int)cell.y].itemIdentifier;
			}
			m_RespinPending = true;
			resultSet.setRespinForResultSet(1);
		}

		public bool hasFollowUpSpin()
		{
			return m_RespinPending;
		}

		public void onMachineExit()
		{
			m_RespinPending = false;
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
