/*
 * Adds extra pay for line wins that contain multiplier wilds. After the normal calculation,
 * ModifyResultSetAfterCalculation recalculates the line wins and rolls a multiplier for every wild
 * on screen. It multiplies each winning line's pay by its wilds' multipliers and keeps only the
 * added amount, which getReward returns until Reset clears it. In free spins it also tags symbols
 * with symbol population odds before calculation. Most other interface hooks are empty or return
 * fixed defaults.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

namespace MelriRia
{
    public class WildWinLineMultiplierSideExperience : ISideExperience
    {
        private SpinResultsCalcualtor m_SpinResultsCalcualtor;
        private int m_NumOfLines;
        private List<WildLineWinMultiplierSideExperienceConfiguration.WildMultiplier> m_WildsMultiplierList;
        private List<string> m_WildsMultiplierIdentifiersList;
        private List<SymbolPopulationOddsSideExperienceConfiguration.SymbolPopulationOdds> m_SymbolPopulationList;
        private long m_WinAmount;

        /// <summary>
        /// When true, every multiplier wild on a winning line multiplies its pay; when false, only
        /// the first one found does.
        /// </summary>
        private bool m_ShouldCalculateAllWildsInLine;

        

        public WildWinLineMultiplierSideExperience(SpinResultsCalcualtor spinResultsCalcualtor, int numOfLines ,List<WildLineWinMultiplierSideExperienceConfiguration.WildMultiplier> wildsMultiplierList, bool shouldCalculateAllWildsInLine, List<SymbolPopulationOddsSideExperienceConfiguration.SymbolPopulationOdds> symbolPopulationList = null)
        {
            m_SpinResultsCalcualtor = spinResultsCalcualtor;
            m_NumOfLines = numOfLines;
            m_WildsMultiplierList = wildsMultiplierList;
            // Identifiers are copied from each configured wild in list order, and a null
            // wildsMultiplierList throws here.
            m_WildsMultiplierIdentifiersList = new List<String>();
            // symbolPopulationList defaults to null and is passed as is to the free spin symbol
            // data.
            m_SymbolPopulationList = symbolPopulationList;
            foreach (var wild in wildsMultiplierList)
            {
                m_WildsMultiplierIdentifiersList.Add(wild.itemIdentifier);
            }
            m_ShouldCalculateAllWildsInLine=shouldCalculateAllWildsInLine;
           
        }

        public void setCompositeActiveMachines(int[] activeMachinesIDs)
        {
            
        }

        public bool shouldRewardBonus(ResultSet resultSet)
        {
            return false;
        }

        public void onMachineExit()
        {
            
        }

        public void onApplicationPause(bool isApplicationPaused)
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

        public bool canCompleteExperience()
        {
            return true;
        }

        public bool canCompleteExperienceInCascade()
        {
            return true;
        }

        /// <summary>
        /// Returns the extra amount from the last ModifyResultSetAfterCalculation, or 0 after Reset
        /// or before any calculation.
        /// </summary>
        public long getReward()
        {
            return m_WinAmount;
        }

        public void ModifyOddsData(List<OddsData> oddsData, bool inFreeSpins = false)
        {}

        public void SetOddsData(List<OddsData> oddsData)
        {}

        public void Reset()
        {
            m_WinAmount = 0;
        }

        public void OnBeforeResultSetOddsGeneration()
        { }

        public void ModifyResultSetBeforeCalculation(ResultSet resultSet, long spinCount, bool stickyWilds, bool inFreeSpins, long betInCoins, int currentFreeSpins)
        {
            // Only in free spins, the first entry of each array from
            // getResultSymbolsWithinDimensions gets a SymbolPopulationOddsSymbolData built on the
            // same population list.
            if(inFreeSpins)
            foreach (var symbols in resultSet.actualSymbolsArray.getResultSymbolsWithinDimensions())
            {
                    symbols[0].AddSideExperienceData(new SymbolPopulationOddsSymbolData(m_SymbolPopulationList));
            }
           
        }

        public void ModifyWinningSymbolsCombinationWinsAfterCalculation(List<WinningSymbolsCombination> lineWins,
            List<WinningSymbolsCombination> specialWins)
        {}

        public void ModifyResultSetAfterCalculation(ResultSet resultSet, 
            long spentTotalBet, bool stickyWilds, long winAmount, long totalBet, long totalBetWithFeatureTax)
        {
            // Integer division truncates, so a total bet of 250 over 20 lines gives 12 per line.
            // Zero lines throws DivideByZeroException.
            var betPerLine = totalBet/m_NumOfLines;
            //Calculate wins without winMultiplier
            var resultRows = m_SpinResultsCalcualtor.calculate(
                    resultSet, betPerLine, m_NumOfLines, 0, new WinThresholdConfiguration(), null, resultSet.SackWin);

            //Calculate WinMulitplier for each wild in screen. We can change from WinMultiplier to sideExperience
            var actualMultiplierGrid = new int[resultSet.actualSymbols.Length][];
            // Builds a grid shaped like actualSymbols that holds each cell's multiplier, with 0
            // for cells that hold no configured wild.
            for (int i = 0; i < resultSet.actualSymbols.Length; i++)
            {
                actualMultiplierGrid[i] = new int[resultSet.actualSymbols[i].Length];
                for (int j = 0; j < actualMultiplierGrid[i].Length; j++)
                {
                    actualMultiplierGrid[i][j] = 0;
                    // Only the first configured wild whose identifier matches the cell is used;
                    // the loop then breaks.
                    foreach (var wild in m_WildsMultiplierList)
                    {
                        if (wild.itemIdentifier == resultSet.actualSymbols[i][j].itemIdentifier)
                        {
                            if (wild.useMultiplierWeights)
                            {   
                                // A separate weighted pick is drawn for each wild cell, so two
                                // identical wilds on screen can get different multipliers.
                                var index = getRandomIndexFromWeightsMultiplier(wild);
                                actualMultiplierGrid[i][j] = wild.multiplierWeights[index].multiplier;
                                if (!string.IsNullOrEmpty(wild.multiplierWeights[index].newName))
                                {
                                    // The symbol is renamed in the result set itself, so later
                                    // steps see the renamed identifier.
                                    resultSet.actualSymbols[i][j].itemIdentifier = wild.multiplierWeights[index].newName;
                                }
                            }
                            else
                            {
                                actualMultiplierGrid[i][j] = wild.multiplier;
                            }
                            break;
                        }
                    }
                }
            }

            //Add win amount multiplier 
            long extraWinMultiplierAmount = 0;
            foreach (var line in resultRows.lineWinsList)
            {
                var lineWinMultiplier = 1;
                // Multipliers multiply together along the line. Wilds of 2 and 3 on a line paying
                // 50 give 6 when all wilds count, or 2 when only the first in winningSymbols order
                // counts.
                foreach (Vector2 symbol in line.winningSymbols)
                {
                    var symbolItemIdentifier = resultSet.actualSymbols[(int) symbol.x][(int) symbol.y].itemIdentifier;
                    var multiplier = actualMultiplierGrid[(int) symbol.x][(int) symbol.y];
                    // Non-wild cells hold 0 and are skipped so they don't zero out the product.
                    if (multiplier > 0)
                    {
                        lineWinMultiplier *= multiplier;

                        if (!m_ShouldCalculateAllWildsInLine)
                        {
                            break;
                        }
                    }
                }
                // A line with no wilds, or only x1 wilds, stays at 1 and adds nothing.
                if (lineWinMultiplier > 1)
                {
                    // Only the increase over the line's pay is added: with a multiplier of 6 and a
                    // pay of 50 that is 5 × 50 = 250, which keeps the base 50 out of this amount.
                    extraWinMultiplierAmount += (lineWinMultiplier - 1) * line.winAmount;
                }
            }

            // This is overwritten on every call, so the reward reflects only the latest result
            // set.
            m_WinAmount = extraWinMultiplierAmount;
            
            //Create result object to send to client
            if (m_WinAmount > 0)
            {
                // No entry is added when the extra amount is zero.
                resultSet.AddSideExperienceResultData(new WildWinLineMultiplierSideExperienceResultData(m_WinAmount));
            }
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
        {}

        public void ModifyResultBeforeCascadeCalculation(ResultSet resultSet, long betInCoins, List<ResultSymbolData> cascadedSymbols)
        { }

        public bool shouldRewardScatter(ResultSet resultSet)
        {
            return false;
        }

        public void addSideExperienceInitialData(ResultSet resultSet)
        {}

        public void OnAddedFreeSpins(int freeSpins)
        {}

        public void OnAddFlyingSackToSpinResult(ISpinResult spinresult)
        {}

        public void OnAddBonusToSpinResult(ISpinResult spinresult)
        {}

        public void onSpinEnded(ISpinResult spinResult)
        {}

        public int GetAdditionalFreeSpins()
        {
            return 0;
        }

        public void onGambleEnd(long gambleWin, long gambleBet)
        {}

        public ISideExperienceOdds getSideExperinceOddsParser()
        {
            return null;
        }

        public bool shouldChangeBet(long bet, FOLLOW_UP_SPIN_TYPE followUpSpinType)
        {
            return false;
        }

        public long getNewBet(long bet)
        {
            return 0;
        }
        
        private int getRandomIndexFromWeightsMultiplier(WildLineWinMultiplierSideExperienceConfiguration.WildMultiplier wildMultiplier)
        {
            // Weights are copied in list order, so the returned index selects the matching entry
            // of multiplierWeights.
            var weightsArray = new int[wildMultiplier.multiplierWeights.Count];
            for (var i = 0; i < weightsArray.Length; i++)
            {
                weightsArray[i] = wildMultiplier.multiplierWeights[i].weight;
            }

            var index = Tools.getRandomIndexFromWeightsArray(weightsArray);
            return index;
        }
    }
}
