using System.Collections.Generic;

namespace MelriRia
{
	/// <summary>
	/// Expanded wilds: a wild that lands expands over its whole reel before the win is calculated.
	/// Every cell of an expanded reel carries WildExpandedSideExperienceSymbolData with its original
	/// identifiers (isInTheMiddle marks the cell of the middle row, where the expansion is centred),
	/// and the spin carries the result data when any reel expanded.
	/// </summary>
	public class ExpandedWildSideExperience : ISideExperience
	{
		public ExpandedWildSideExperience(SideExperiencesConfiguration.ExpandedWildsConfiguration configuration, ISymbolsGenerator symbolsGenerator)
		{
		}

		public void ModifyResultSetBeforeCalculation(ResultSet resultSet, long spinNumber, bool stickyWilds, bool isFreeSpin, long bet, int currentFreeSpins)
		{
			ResultSymbolData[][] symbols = resultSet.actualSymbolsArray.getResultSymbolsWithinDimensions();
			bool expanded = false;
			for (int column = 0; column < symbols.Length; column++)
			{
				if (symbols[column] == null)
				{
					continue;
				}
				ResultSymbolData wild = System.Array.Find(symbols[column], s => s.symbolIdentifier == (int)OddsData.SYMBOLS.WILD);
				if (wild == null)
				{
					continue;
				}
				expanded = true;
				for (int row = 0; row < symbols[column].Length; row++)
				{
					ResultSymbolData symbol = symbols[column][row];
					symbol.AddSideExperienceData(new WildExpandedSideExperienceSymbolData(symbol.itemIdentifier, symbol.symbolIdentifier, row == symbols[column].Length / 2, column));
					symbol.setSymbolDimensions(wild);
				}
			}
			if (expanded)
			{
				resultSet.AddSideExperienceResultData(new WildExpandedSideExperienceResultData());
			}
		}

		public bool hasFollowUpSpin()
		{
			return false;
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
