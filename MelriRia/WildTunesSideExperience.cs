/*
 * Per-machine side experience. Before result calculation, when more than one machine is active, it
 * replaces the symbol at grid position [2][1] with WILD. It records the replaced symbol's
 * identifiers on an attached symbol-data entry. The active list comes from
 * setCompositeActiveMachines. The other members are empty or return neutral values.
 */
using System.Collections.Generic;

namespace MelriRia
{
	public class WildTunesSideExperience : ISideExperience
	{
		/// <summary>
		/// Stays null until setCompositeActiveMachines runs. ModifyResultSetBeforeCalculation reads
		/// its Length, so the setter must be called first.
		/// </summary>
		private int[] activeMachines;
		public WildTunesSideExperience()
		{
		}

		public bool shouldRewardBonus(ResultSet resultSet)
		{
			return false;
		}

		public void ModifyResultSetBeforeCalculation(ResultSet resultSet, long spinCount, bool stickyWilds, bool inFreeSpins, long betInCoins, int currentFreeSpins)
		{
			// A single-machine list leaves the result untouched.
			if(activeMachines.Length > 1)
            {
				ResultSymbolData[][] resultSymbols = resultSet.actualSymbols;
				WildTunesCompositeSideExperienceSymbolData resultData = new WildTunesCompositeSideExperienceSymbolData(false);
				// The identifiers are read before the overwrite below. Reversing the order would
				// record WILD as the original.
				resultData.originalItemIdentifier = resultSymbols[2][1].itemIdentifier;
				resultData.originalSymbolIdentifier = resultSymbols[2][1].symbolIdentifier;
				resultData.isSymbolStickyWild = true;
				// Both the string and the numeric identifier are changed so they stay in
				// agreement. The fixed index requires at least 3 columns with 2 rows each.
				resultSymbols[2][1].itemIdentifier = OddsData.SYMBOLS.WILD.ToString();
				resultSymbols[2][1].symbolIdentifier = (int)OddsData.SYMBOLS.WILD;
				resultSymbols[2][1].AddSideExperienceData(resultData);
			}
		}

		public void setCompositeActiveMachines(int[] activeMachinesIDs)
		{
			activeMachines = activeMachinesIDs;
		}

		public void addSideExperienceInitialData(ResultSet resultSet)
		{
			return;
		}

		public bool shoudUseAverageBetNextSpin()
		{
			return false;
		}

		public long getAverageBetForNextSpin()
		{
			return 0L;
		}

		public bool canCompleteExperience()
		{
			return true;
		}

		public bool canCompleteExperienceInCascade()
		{
			return true;
		}

		public long getReward()
		{
			return 0L;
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

		public void ModifyResultSetAfterCalculation(ResultSet resultSet, long spentTotalBet, bool stickyWilds, long winAmount, long totalBet, long totalBetWithFeatureTax)
		{
		}

		public bool ShouldRecalculateBigWinsAfterCalculation(ResultSet resultSet)
		{
			return false;
		}

		public bool hasFollowUpSpin()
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

		public void OnAddedFreeSpins(int freeSpins)
		{
		}

		public void OnAddFlyingSackToSpinResult(ISpinResult spinresult)
		{
		}

		public void OnAddBonusToSpinResult(ISpinResult spinresult)
		{
		}

		public void onSpinEnded(ISpinResult spinResult)
		{
		}

		public int GetAdditionalFreeSpins()
		{
			return 0;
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
			return 0L;
		}

		public void onMachineExit()
		{
		}

		public void onApplicationPause(bool isApplicationPaused)
		{
		}

		public ISideExperienceOdds getSideExperinceOddsParser()
		{
			return null;
		}
	}
}
