/*
 * Turns every cell of one randomly drawn symbol into a wild, either before or after wins are
 * calculated, as runInAfterCalculation in the configuration selects.
 * ModifyResultSetBeforeCalculation stores the free-spins flag and, when the swap is not deferred,
 * runs swapSymbols at once; otherwise ModifyResultSetAfterCalculation runs it using the flag
 * stored earlier in the same spin. Each swapped cell keeps its previous numeric symbol id in
 * attached symbol data, and the result set receives a tag naming the drawn symbol. The Order value
 * read from configuration is exposed through IOrderableSideExperience.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
    public class SymbolsToWildSideExperience : ISideExperience, IOrderableSideExperience
    {
        private WeightedSymbol[] weightedSymbols;

        private SymbolsToWildConfiguration config;

        public SymbolsToWildSideExperience(MachineSettings settings)
        {
            config = settings.data.sideExperiencesConfiguration.symbolsToWildConfiguration;
            weightedSymbols = config.weightedSymbols;
            Order = config.order;
        }
        
        /// <summary>
        /// Free-spins flag captured by ModifyResultSetBeforeCalculation; swapSymbols reads it in
        /// whichever phase it runs, so the before step must precede it within a spin.
        /// </summary>
        private bool m_PendingInFreeSpins;
        
        public int Order { get; private set; }

        public bool shouldRewardBonus(ResultSet resultSet)
        {
            return false;
        }

        public void OnBeforeResultSetOddsGeneration()
        {
        }

        public void onMachineExit()
        {
        }

        public bool shouldRewardScatter(ResultSet resultSet)
        {
            return false;
        }

        public bool canCompleteExperience()
        {
            return false;
        }

        public void onApplicationPause(bool isApplicationPaused)
        {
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

        public void setCompositeActiveMachines(int[] activeMachinesIDs)
        {
        }

        public void SetOddsData(List<OddsData> oddsData)
        {
        }

        public void Reset()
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

        public bool ShouldRecalculateBigWinsAfterCalculation(ResultSet resultSet)
        {
            return false;
        }

        private void swapSymbols(ResultSet resultSet)
        {
            // With onlyInScatter set, the swap runs only during free spins or on a spin that has a
            // scatter; otherwise nothing changes and no result data is added.
            if (config.onlyInScatter && !m_PendingInFreeSpins && !resultSet.hasScatter)
                return;
            
            List<ResultSymbolData> symbolsList = resultSet.actualSymbolsArray.getResultSymbolsList();
            // One symbol is drawn per swap and every matching cell is changed, so all occurrences
            // of that symbol turn wild together.
            string symbolToSwap = getSymbolType();

            foreach (ResultSymbolData resultSymbolData in symbolsList)
            {
                // Matching is by itemIdentifier, while the value saved as the previous type is
                // symbolIdentifier.
                if (resultSymbolData.itemIdentifier == symbolToSwap)
                {
                    SymbolsToWildSideExperienceSymbolData symbolData = new SymbolsToWildSideExperienceSymbolData();
                    symbolData.preSymbolType = resultSymbolData.symbolIdentifier;
                    // Both ids are overwritten, the numeric one to WILD and the item string to the
                    // configured swapToIdentifier; preSymbolType is the only record of the numeric
                    // original.
                    resultSymbolData.symbolIdentifier = (int)OddsData.SYMBOLS.WILD;
                    resultSymbolData.itemIdentifier = config.swapToIdentifier;
                    resultSymbolData.AddSideExperienceData(symbolData);
                }
            }

            // The tag is added even when no cell matched the drawn symbol.
            SymbolsToWildSideExperienceResultData experienceResultData = new SymbolsToWildSideExperienceResultData();
            experienceResultData.sharedSymbolTag = symbolToSwap;
            resultSet.AddSideExperienceResultData(experienceResultData);
        }

        public void ModifyResultSetBeforeCalculation(ResultSet resultSet, long spinCount, bool stickyWilds, bool inFreeSpins, long betInCoins, int currentFreeSpins)
        {
            m_PendingInFreeSpins = inFreeSpins;
            // Swapping before calculation lets the new wilds take part in win evaluation; with
            // runInAfterCalculation the swap is applied after the calculation step instead.
            if (!config.runInAfterCalculation)
            {
                swapSymbols(resultSet);
            }                                        
        }

        public void ModifyWinningSymbolsCombinationWinsAfterCalculation(List<WinningSymbolsCombination> lineWins, List<WinningSymbolsCombination> specialWins)
        {
        }

        public void ModifyResultSetAfterCalculation(ResultSet resultSet, long spentTotalBet, bool stickyWilds, long winAmount, long totalBet, long totalBetWithFeatureTax)
        {
            if (config.runInAfterCalculation)
            {
                swapSymbols(resultSet);
            }         
        }

        public bool hasFollowUpSpin()
        {
            return false;
        }

        public void ModifyResultSetAfterCascade(ResultSet resultSet, List<ResultSymbolData> cascadedSymbols)
        {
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

        public bool shouldChangeBet(long bet, FOLLOW_UP_SPIN_TYPE followUpSpinType)
        {
            return false;
        }

        public long getNewBet(long bet)
        {
            return 0;
        }

        private string getSymbolType()
        {
            // Random.Range with int arguments excludes the upper bound, so each array entry has
            // the same chance and a symbol listed in two entries is twice as likely.
            return weightedSymbols[UnityEngine.Random.Range(0, weightedSymbols.Length)].symbol;
        }
    }


    public class SymbolsToWildSideExperienceResultData : ISideExperienceResultData
    {
        /// <summary>
        /// Item identifier of the symbol drawn for this spin.
        /// </summary>
        public string sharedSymbolTag;

        public SideExperienceDataType type
        {
            get { return SideExperienceDataType.SYMBOLS_TO_WILD_EXPERIENCE; }
        }
    }


    public class SymbolsToWildSideExperienceSymbolData : ISideExperienceSymbolData
    {
        public Symbol symbol;

        public Reel reel;

        /// <summary>
        /// Numeric symbol id before the swap; symbol and reel are not set by this class.
        /// </summary>
        public int preSymbolType;

        public SideExperienceDataType type
        {
            get { return SideExperienceDataType.SYMBOLS_TO_WILD_EXPERIENCE; }
        }
    }
}
