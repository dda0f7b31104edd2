/*
 * Watches each spin for configured reel patterns and raises a trigger event when one appears.
 * Before calculation, the symbol grid is compared against every configured state. A state is
 * reached when each of its reel states matches the item names row by row, and each reached state
 * adds its own trigger packet to the result set. Every other hook does nothing or returns a
 * neutral value.
 */
using System.Collections.Generic;

namespace MelriRia
{
    public class DetectReelStateExperience : ISideExperience
    {

        /// <summary>
        /// Holds the states to detect. It is supplied by the caller and read on every spin.
        /// </summary>
        private DetectReelStateConfiguration m_Configuration;

        public DetectReelStateExperience(DetectReelStateConfiguration config)
        {
            m_Configuration = config;
        }

        public void onMachineExit()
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

        public void setCompositeActiveMachines(int[] activeMachinesIDs)
        {
        }

        public long getReward()
        {
            return 0;
        }

        public bool shoudUseAverageBetNextSpin()
        {
            return false;
        }

        public long getAverageBetForNextSpin()
        {
            return 0;
        }

        public void ModifyOddsData(List<OddsData> oddsData, bool inFreeSpins = false)
        {
        }

        public void SetOddsData(System.Collections.Generic.List<OddsData> oddsData)
        {
        }

        public void Reset()
        {
        }

        public void OnBeforeResultSetOddsGeneration()
        {
        }

        public void ModifyResultSetBeforeCalculation(ResultSet resultSet, long spinCount, bool stickyWilds, bool inFreeSpins, long betInCoins, int currentFreeSpins)
        {
            // Grid indexed by reel, then by row, as the loop below reads it.
            var reelData = resultSet.actualSymbolsArray.getResultSymbolsWithinDimensions();

            foreach (var state in m_Configuration.states)
            {
                // A state starts as reached, and any mismatch on any of its reels clears it. A
                // state with no reel states is therefore always reached.
                var stateHasBeenReached = true;
                foreach (var reelState in state.reelStates)
                {
                    // Rows are compared only up to the shorter of the reel and the expected list:
                    // expecting A, B on a three-row reel checks rows 0 and 1 and ignores row 2.
                    // reelIndex must lie inside the grid, or the lookup throws.
                    for (int i = 0; i < reelData[reelState.reelIndex].Length && i < reelState.symbols.Length; i++)
                    {
                        var symbol = reelData[reelState.reelIndex][i];
                        // The comparison uses the item name, not the numeric symbol identifier,
                        // and requires exact string equality.
                        if (symbol.itemIdentifier != reelState.symbols[i])
                        {
                            stateHasBeenReached = false;
                        }
                    }
                }

                if (stateHasBeenReached)
                {
                    // Several states can be reached on one spin, and each adds a separate packet.
                    resultSet.AddSideExperienceResultData(new TriggerResultData(state.triggerEvent));
                }
            }
        }

        public void ModifyWinningSymbolsCombinationWinsAfterCalculation(System.Collections.Generic.List<WinningSymbolsCombination> lineWins, System.Collections.Generic.List<WinningSymbolsCombination> specialWins)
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

        public bool shouldRewardBonus(ResultSet resultSet)
        {
            return false;
        }
    }
}
