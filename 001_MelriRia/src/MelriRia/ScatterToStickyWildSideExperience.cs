using System.Collections.Generic;

namespace MelriRia
{
	/// <summary>
	/// Scatter to sticky wild: the scatters of the spin that wins free spins, and every scatter that
	/// lands during them, turn into wilds that stay on their cells for the rest of the free spins.
	/// A scatter turning carries shouldTurnWild; on the next free spins its cell counts as a wild
	/// while the reel still shows its drawn symbol under the displayer's wild (isWildButShouldLookNormal).
	/// The result data tells the displayer the last free spin, after which the wilds are gone.
	/// </summary>
	public class ScatterToStickyWildSideExperience : ISideExperience
	{
		private MachineSettings m_MachineSettings;
		private List<int[]> m_StickyWilds = new List<int[]>();
		private bool m_IsFreeSpin;
		private bool m_IsLastFreeSpin;

		public ScatterToStickyWildSideExperience(MachineSettings machineSettings, SpinResultsCalcualtor calculator)
		{
			m_MachineSettings = machineSettings;
		}

		public void ModifyResultSetBeforeCalculation(ResultSet resultSet, long spinNumber, bool stickyWilds, bool isFreeSpin, long bet, int currentFreeSpins)
		{
			m_IsFreeSpin = isFreeSpin;
			m_IsLastFreeSpin = isFreeSpin && currentFreeSpins == 0;
			if (!isFreeSpin)
			{
				m_StickyWilds.Clear();
				return;
			}
			ResultSymbolData[][] symbols = resultSet.actualSymbols;
			foreach (int[] cell in m_StickyWilds)
			{
				ResultSymbolData symbol = symbols[cell[0]][cell[1]];
				var data = new ScatterToStickyWildSideExperienceSymbolData();
				data.isWildButShouldLookNormal = true;
				data.originalItemIdentifier = symbol.itemIdentifier;
				data.originalSymbolIdentifier = symbol.symbolIdentifier;
				symbol.AddSideExperienceData(data);
				symbol.setSymbolDimensions(m_MachineSettings.HEIGHT_CONFIGURATION.wildDimensions);
			}
			var resultData = new ScatterToStickyWildSideExperienceResultData();
			resultData.isLastFreeSpin = m_IsLastFreeSpin;
			resultSet.AddSideExperienceResultData(resultData);
		}

		public void ModifyResultSetAfterCalculation(ResultSet resultSet, long reportBet, bool stickyWilds, long winAmount, long betForBalanceChange, long totalBet)
		{
			// Scatters of a paid spin turn only when they won the free spins.
			if (!m_IsFreeSpin && !resultSet.hasScatter)
			{
				return;
			}
			ResultSymbolData[][] symbols = resultSet.actualSymbolsArray.getResultSymbolsWithinDimensions();
			for (int column = 0; column < symbols.Length; column++)
			{
				for (int row = 0; symbols[column] != null && row < symbols[column].Length; row++)
				{
					ResultSymbolData symbol = symbols[column][row];
					if (symbol.symbolIdentifier != (int)OddsData.SYMBOLS.SCATTER)
					{
						continue;
					}
					var data = new ScatterToStickyWildSideExperienceSymbolData();
					data.shouldTurnWild = true;
					data.originalItemIdentifier = symbol.itemIdentifier;
					data.originalSymbolIdentifier = symbol.symbolIdentifier;
					symbol.AddSideExperienceData(data);
					m_StickyWilds.Add(new int[] { column, row });
				}
			}
			if (m_IsLastFreeSpin && !resultSet.hasScatter)
			{
				m_StickyWilds.Clear();
			}
		}

		public void onMachineExit()
		{
			m_StickyWilds.Clear();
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
