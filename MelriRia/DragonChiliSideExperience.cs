/*
 * Passes cascade patterns on to the result set so they can be shown. Before calculation it records
 * on its pattern extension whether the spin is in free spins. After the calculation, and after
 * each cascade, it wraps whatever patterns the extension holds, together with that flag, in a
 * DRAGON_CHILI result packet. Nothing is added while the extension holds no pattern, and all other
 * hooks do nothing or return neutral values.
 */
using System.Collections.Generic;
using System.Linq;

namespace MelriRia
{
	public class DragonChiliSideExperience : ISideExperience
	{
		/// <summary>
		/// Shared state: its current patterns are read after calculation and after each cascade,
		/// and its free-spin flag is set before calculation.
		/// </summary>
		public CascadePatternExtension patternExtension = new CascadePatternExtension();
		
		public DragonChiliSideExperience()
		{
		}
		public void onApplicationPause(bool isApplicationPaused)
		{
		}
		public bool shouldChangeBet(long bet, FOLLOW_UP_SPIN_TYPE followUpSpinType)
		{
			return false;
		}
		
		public long getNewBet(long bet)
		{
			return 0;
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
		
		public void ModifyOddsData(System.Collections.Generic.List<OddsData> oddsData, bool inFreeSpins = false)
		{
		}
		
		public void SetOddsData(System.Collections.Generic.List<OddsData> oddsData)
		{
		}
		
		public void setCompositeActiveMachines(int[] activeMachinesIDs)
		{
		}
		
		public bool shoudUseAverageBetNextSpin()
		{
			return false;
		}
		
		public long getAverageBetForNextSpin()
		{
			return 0;
		}
		
		public void Reset()
		{
		}
		
		public void OnBeforeResultSetOddsGeneration()
		{
		}
		
		public void ModifyResultSetBeforeCalculation(ResultSet resultSet, long spinCount, bool stickyWilds, bool inFreeSpins, long betInCoins, int currentFreeSpins)
		{
			// Set on every spin, so any cascade later in the same spin sees the same value.
			patternExtension.useFreeSpinsCascade = inFreeSpins;
		}
		
		public void ModifyWinningSymbolsCombinationWinsAfterCalculation(System.Collections.Generic.List<WinningSymbolsCombination> lineWins, System.Collections.Generic.List<WinningSymbolsCombination> specialWins)
		{
		}
		
		public void ModifyResultSetAfterCalculation(ResultSet resultSet, long spentTotalBet, bool stickyWilds, long winAmount, long totalBet, long totalBetWithFeatureTax)
		{
			// No packet is added when there is nothing to cascade. Otherwise the packet receives
			// the extension's list itself, and the free-spin flag becomes the packet's
			// useBigDragon.
			if (0 < patternExtension.currentPatternsToCascade.Count)
			{
				resultSet.AddSideExperienceResultData(new DragonChiliSideExperienceData(
					patternExtension.currentPatternsToCascade, patternExtension.useFreeSpinsCascade));
			}
		}
		
		public bool ShouldRecalculateBigWinsAfterCalculation(ResultSet resultSet)
		{
			return false;
		}
		
		public bool shouldRewardBonus(ResultSet resultSet)
		{
			return false;
		}
		
		public bool hasFollowUpSpin()
		{
			return false;
		}
		
		public void ModifyResultSetAfterCascade(ResultSet resultSet, System.Collections.Generic.List<ResultSymbolData> cascadedSymbols)
		{
			// The same check runs after each cascade, so one spin can add several packets, one for
			// each step that has patterns.
			if (0 < patternExtension.currentPatternsToCascade.Count)
			{
				resultSet.AddSideExperienceResultData(new DragonChiliSideExperienceData(
					patternExtension.currentPatternsToCascade, patternExtension.useFreeSpinsCascade));
			}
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
		
		public ISideExperienceOdds getSideExperinceOddsParser()
		{
			return null;
		}
		
		public void ModifyResultBeforeCascadeCalculation(ResultSet resultSet, long betInCoins, List<ResultSymbolData> cascadedSymbols)
		{
		}
		
		public void onMachineExit()
		{
		}
	}
}
