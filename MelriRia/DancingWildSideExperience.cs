/*
 * Turns a last reel made entirely of wilds into a wild that walks one reel to the left on each
 * follow-up spin, painting the reel it reaches as wild before that spin is evaluated. After each
 * calculation the last reel is checked. A full wild column records its reel index and sets the
 * trigger flag, and hasFollowUpSpin reports that flag. Before the next calculation every recorded
 * index moves one reel to the left, and the reel it lands on is painted wild. When no index
 * remains, the ended sequence is reported to analytics and the counters are reset.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

namespace MelriRia
{
    /// <summary>
    /// Side experience where if a follow-up spin is triggered, we can modify the result set before calculation.
    /// </summary>
    public sealed class DancingWildSideExperience : ISideExperience
    {
        DancingWildConfiguration m_Config;

        /// <summary>
        /// Set when a sequence starts and cleared only once no dancing wild is left. It drives both
        /// the repainting before calculation and the value of hasFollowUpSpin.
        /// </summary>
        bool m_Triggered;

        /// <summary>
        /// Counts the spins of the current sequence that produced a result packet, including the
        /// spin that triggered it. Reported as cnt_spins.
        /// </summary>
        int numberOfConsecutiveFollowUpSpins;
        /// <summary>
        /// Counts the full-wild last reels seen during the current sequence, so a retrigger
        /// mid-sequence adds one. Reported as cnt_symbols.
        /// </summary>
        int numberOfDancersInSequence;

        /// <summary>
        /// Remembered free-spin state, copied into each result packet.
        /// </summary>
        bool m_InFreeSpins;

        // Is the wild sitting on this reel currently dancing
        private List <int> m_ActiveDancingWildsIndexes = new List<int> (5);

        public DancingWildSideExperience(MachineSettings machineSettings)
        {
            m_Config = machineSettings.data.sideExperiencesConfiguration.dancingWildConfiguration;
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

        public void ModifyOddsData(System.Collections.Generic.List<OddsData> oddsData, bool inFreeSpins = false)
        {
        }

        public void SetOddsData (List<OddsData> oddsData)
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
            // The flag is set when free spins remain, or when the host still reports free spins
            // and the flag was already set. It is cleared only when both report no free spins. Any
            // other mix keeps the previous value: currentFreeSpins 0 with inFreeSpins true leaves
            // a false flag false.
            if (currentFreeSpins > 0 || (inFreeSpins && m_InFreeSpins))
            {
                m_InFreeSpins = true;
            }
            else
            {
                if (currentFreeSpins == 0 && !inFreeSpins)
                {
                    m_InFreeSpins = false;
                }
            }

            if (m_Triggered)
            {
                ResultSymbolData[][] symbols = resultSet.actualSymbols;

                for (int i = 0; i < m_ActiveDancingWildsIndexes.Count; i++)
                {
                    // Each pass moves every dancing wild one reel to the left. An index added as 4
                    // paints reel 3 on the next spin, then reels 2, 1 and 0.
                    m_ActiveDancingWildsIndexes [i] = m_ActiveDancingWildsIndexes [i] - 1;

                    // Ignore reels that no longer had wilds dancing
                    if (m_ActiveDancingWildsIndexes [i] >= 0)
                    {
                        // Every row on the landing reel becomes WILD for evaluation, whatever it
                        // held before.
                        for (int j = 0; j < symbols[m_ActiveDancingWildsIndexes [i]].Length; j++)
                        {
                            ResultSymbolData symbol = symbols[m_ActiveDancingWildsIndexes [i]][j];

                            symbol.symbolIdentifier = (int)OddsData.SYMBOLS.WILD;

                            // hard coded from Float on Air     - if we want more info we should move this to a config
                            if (symbol.itemIdentifier == "SCATTER")
                            {
                                // A scatter keeps the wild identifier but takes the item name of
                                // the row above, which has already been processed, so stacked
                                // scatters all inherit the same name. A scatter on the top row
                                // gets WILD instead.
                                if (j > 0)
                                {
                                    symbol.itemIdentifier = symbols[m_ActiveDancingWildsIndexes[i]][j - 1].itemIdentifier;
                                }
                                else
                                {
                                    symbol.itemIdentifier = "WILD";
                                }
                            }
                        }
                    }
                }

                // Remove indexes of reels that are already expired
                m_ActiveDancingWildsIndexes.RemoveAll ((reelIndex) =>
                {
                    // Index 0 has just been painted and would go negative on the next pass, so
                    // entries at 0 or below are dropped here. Once the list is empty, the
                    // after-calculation step ends the sequence.
                    return reelIndex <= 0;
                });


            }
        }

        public void ModifyWinningSymbolsCombinationWinsAfterCalculation(List<WinningSymbolsCombination> lineWins, List<WinningSymbolsCombination> specialWins)
        {
        }



        public void ModifyResultSetAfterCalculation(ResultSet resultSet, long spentTotalBet, bool stickyWilds, long winAmount, long totalBet, long totalBetWithFeatureTax)
        {
            ResultSymbolData[][] symbols = resultSet.actualSymbols;

            bool allDancers = true;
            int lastReelIndex = symbols.Length - 1;
            // Only the last reel is checked, and a single non-wild row there means no trigger.
            for (int i = 0; i < symbols[lastReelIndex].Length; i++)
            {

                if (symbols[lastReelIndex][i].symbolIdentifier != (int)OddsData.SYMBOLS.WILD)
                {
                    allDancers = false;
                }

            }

            // Trigger the dancing wild
            if (allDancers)
            {
                numberOfDancersInSequence++;

                m_Triggered = true;
                // Each full-wild last reel adds a new walker, so several can move at once, each on
                // a different reel.
                m_ActiveDancingWildsIndexes.Add(lastReelIndex);
            }

            // With no walker left, a running sequence is closed: it is reported first, while the
            // counters still hold their values, and then they are zeroed. With five reels, the
            // trigger spin counts 1 and the spins painting reels 3, 2 and 1 raise it to 4. The
            // spin painting reel 0 empties the list and reports cnt_spins as 4.
            if (m_ActiveDancingWildsIndexes.Count == 0)
            {
                if (m_Triggered)
                {
                    reportEndedSequence();

                    numberOfConsecutiveFollowUpSpins = 0;
                    numberOfDancersInSequence = 0;
                }
                m_Triggered = false;
            }
            
            // WE should have a result data packet for all following spins in a wild sequence so that this can be animated
            if (m_Triggered)
            {

                numberOfConsecutiveFollowUpSpins++;
                DancingWildSideExperienceResultData sideExperienceData = new DancingWildSideExperienceResultData();
                // The packet receives the live index list itself rather than a copy, so later
                // changes to that list show through it.
                sideExperienceData.activeDancingWildsIndexes = m_ActiveDancingWildsIndexes;
                sideExperienceData.isInFreeSpins = m_InFreeSpins;
                resultSet.AddSideExperienceResultData(sideExperienceData);
            }
        }

        /// <summary>
        /// Sends a DANCING_WILDS event carrying the sequence's spin and symbol counts as strings.
        /// </summary>
        void reportEndedSequence()
        {
            var manager = AnalyticsManager.sharedManager();
            var eventName = "DANCING_WILDS";

            var parameters = new Dictionary <string, string>();
            parameters.Add("cnt_spins", numberOfConsecutiveFollowUpSpins.ToString());
            parameters.Add("cnt_symbols", numberOfDancersInSequence.ToString());

            manager.reportEventWithStandardParameters(eventName, parameters);
        }


        public bool ShouldRecalculateBigWinsAfterCalculation(ResultSet resultSet)
        {
            return false;
        }

        public bool hasFollowUpSpin()
        {
            // True for as long as a sequence is running.
            return m_Triggered;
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
            return 0;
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
