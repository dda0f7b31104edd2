/*
 * Turns reel cells into wilds along straight lines that start at each configured special path
 * symbol. Before win calculation, each special symbol picks a random direction from eight compass
 * angles, leaving out any that would leave the grid on the first step. It then walks to the edge
 * of the grid, marking every ordinary symbol it crosses in a per-spin grid. Marking happens first
 * for all paths, and only afterwards are the marked cells rewritten to wild, so later paths still
 * see the original symbols. Each path origin records its direction and visited cells in side data,
 * and each converted cell records the symbol it replaced.
 */
using System;
using MelriRia;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
    /// <summary>
    /// One step of a path: the (column, row) cell it visited and whether that cell was turned into
    /// a wild.
    /// </summary>
    public class WildPathDataPack
    {
        public Vector2 columnAndRow;
        public bool shouldTransformToWild;

        public WildPathDataPack(Vector2 columnAndRow, bool shouldTransformWild)
        {
            this.columnAndRow = columnAndRow;
            this.shouldTransformToWild = shouldTransformWild;
        }
    }
    
    public class WildPathSideExperience : ISideExperience
    {
        /// <summary>
        /// Compared against each symbol's itemIdentifier string to find path origins.
        /// </summary>
        private string specialPathSymbol;
        private MachineSettings machineSettings;
        /// <summary>
        /// Indexed [column][row], rebuilt every spin; true marks a cell that a path will convert to
        /// wild.
        /// </summary>
        private bool[][] wildLocations;
        /// <summary>
        /// Cached grid and its size from the current result set, shared by the path helpers during
        /// one ModifyResultSetBeforeCalculation call.
        /// </summary>
        private ResultSymbolData[][] resultSymbols;
        private int columnMax;
        private int rowMax;

        /// <summary>
        /// Compass angles clockwise from up: 0 is up (row decreasing), 90 right (column
        /// increasing), 180 down, 270 left, and the rest diagonals.
        /// </summary>
        private int[] possibleDegrees = new int[]
        {
            0,45,90,135,
            180,225,270,315
        };

        public WildPathSideExperience(MachineSettings machineSettings)
        {
            specialPathSymbol = machineSettings.data.sideExperiencesConfiguration.wildPathSpecialSymbol;
            this.machineSettings = machineSettings;
        }


        public bool ShouldRecalculateBigWinsAfterCalculation(ResultSet resultSet) {
            return false;
        }

        public void onMachineExit()
        {
            
        }

        /// <summary>
        /// Paths are applied before win calculation, so the converted wilds count toward this
        /// spin's wins.
        /// </summary>
        public void ModifyResultSetBeforeCalculation(ResultSet resultSet, long spinCount, bool stickyWilds, bool inFreeSpins, long betInCoins, int currentFreeSpins)
        {
            //make new wildLocations according to result set dimensions
            wildLocations =  new bool[resultSet.actualSymbolsArray.getResultSymbolsWithinDimensions().Length][];
            for (int i = 0 ; i < resultSet.actualSymbolsArray.getResultSymbolsWithinDimensions().Length ; i++)
            {
                // Every column gets the length of column 0, so the grid is assumed to be
                // rectangular.
                wildLocations[i] = new bool[resultSet.actualSymbolsArray.getResultSymbolsWithinDimensions()[0].Length];
            }
            
            // Runs after the reallocation so marks from an earlier spin do not carry over.
            assignWildsToSymbols(resultSet);
        }

        public bool shouldRewardScatter(ResultSet resultSet)
        {
            return false;
        }

        public void setCompositeActiveMachines(int[] activeMachinesIDs)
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

        /// <summary>
        /// The first pass must run before runPathOnSymbol, because it sets resultSymbols, rowMax
        /// and columnMax, which that method and getPossibleDegreesForSymbol read.
        /// </summary>
        private void assignWildsToSymbols(ResultSet resultSet)
        {
            resultSymbols = resultSet.actualSymbolsArray.getResultSymbolsWithinDimensions();
            rowMax = resultSymbols[0].Length;
            columnMax = resultSymbols.Length;

            ResultSymbolData resultSymbolData;
            for (int columnIndex = 0; columnIndex < columnMax; columnIndex++)
            {
                for (int rowIndex = 0; rowIndex < rowMax; rowIndex++)
                {
                    resultSymbolData = resultSymbols[columnIndex][rowIndex];
                    // Several special symbols each start their own path, and overlapping paths
                    // just mark the same cell again.
                    if (resultSymbolData.itemIdentifier.Equals(specialPathSymbol))
                    {
                        runPathOnSymbol(columnIndex, rowIndex, resultSymbolData);
                    }
                }
            }
            // Conversion is a separate pass so a cell already turned wild by one path is not
            // treated as special when another path crosses it.
            for (int i = 0; i < wildLocations.Length; i++)
            {
                for (int j = 0; j < wildLocations[0].Length; j++)
                {
                    if (wildLocations[i][j])
                    {
                        resultSymbolData = resultSymbols[i][j];
                        // The symbolIdentifier is captured before it is overwritten, so the side
                        // data keeps the replaced symbol; converted cells pass false here while
                        // path origins pass true.
                        resultSymbolData.AddSideExperienceData(new WildPathSideExperienceSymbolData(resultSymbolData.symbolIdentifier, false , i,j));
                        resultSymbolData.itemIdentifier = OddsData.SYMBOLS.WILD.ToString();
                        resultSymbolData.symbolIdentifier = (int)OddsData.SYMBOLS.WILD;
                    }
                }
            }
        }

        /// <summary>
        /// Bonus, scatter, wild, jackpot and the path symbol itself are protected from conversion;
        /// every other symbol returns true.
        /// </summary>
        private bool isNotASpecialSymbol(ResultSymbolData resultSymbolData)
        {
            if (resultSymbolData.itemIdentifier.Equals(OddsData.SYMBOLS.BONUS.ToString()) ||
                resultSymbolData.itemIdentifier.Equals(OddsData.SYMBOLS.SCATTER.ToString()) ||
                resultSymbolData.itemIdentifier.Equals(OddsData.SYMBOLS.WILD.ToString()) ||
                resultSymbolData.itemIdentifier.Equals(OddsData.SYMBOLS.JACKPOT.ToString()) ||
                resultSymbolData.itemIdentifier.Equals(specialPathSymbol))
            {
                return false;
            }
            return true;
        }
        
        /// <summary>
        /// Example on a 5 by 3 grid at column 0, row 0: the left-edge rule removes 270, 315 and
        /// 225, and the top-edge rule removes 315, 0 and 45, leaving 90, 135 and 180.
        /// </summary>
        private int getPossibleDegreesForSymbol(int column, int row)
        {
            List<int> possibleDegreesList = new List<int>();
            for (int i = 0; i < possibleDegrees.Length; i++)
            {
                possibleDegreesList.Add(possibleDegrees[i]);
            }
            //in the first column, you can never go left.
            if (column == 0)
            {
                possibleDegreesList.Remove(270);
                possibleDegreesList.Remove(315);
                possibleDegreesList.Remove(225);
            }

            //in the last column, you can't go right.
            if (column == columnMax - 1)
            {
                possibleDegreesList.Remove(45);
                possibleDegreesList.Remove(90);
                possibleDegreesList.Remove(135);
            }

            //in the first row, you can't go up.
            if (row == 0)
            {
                possibleDegreesList.Remove(315);
                possibleDegreesList.Remove(0);
                possibleDegreesList.Remove(45);
            }

            //in the last row, you can't go down.
            if (row == rowMax - 1)
            {
                possibleDegreesList.Remove(135);
                possibleDegreesList.Remove(180);
                possibleDegreesList.Remove(225);
            }
            // The int overload of Range excludes its upper bound, so every remaining direction is
            // equally likely.
            return possibleDegreesList[UnityEngine.Random.Range(0, possibleDegreesList.Count)];
        }

        /// <summary>
        /// Walks from the origin cell itself in the chosen direction until the first grid edge,
        /// recording each step in the origin's side data.
        /// </summary>
        private void runPathOnSymbol(int column, int row, ResultSymbolData symbolData)
        {
            var sideExperienceData = new WildPathSideExperienceSymbolData(symbolData.symbolIdentifier, true,column,row);
            sideExperienceData.setReelDimensions(columnMax, rowMax);
            // Step index inside the path; the origin is step 0 and is always recorded as not
            // converted, because the path symbol counts as special.
            int indexer = 0;
            int degrees = getPossibleDegreesForSymbol(column, row);
            sideExperienceData.degrees = degrees;
            switch (degrees)
            {
                case 0 :

                    // Moves up the origin's column until row 0.
                    for (; row >= 0; row--)
                    {
                        tryToAssignWild(column,row,sideExperienceData , indexer);
                        indexer++;
                    }
                    break;
                case 45:

                    // A diagonal stops as soon as either bound is hit, e.g. from column 1, row 2
                    // on a 5 by 3 grid it visits (1,2), (2,1) and (3,0).
                    for (; row >= 0 && column <= columnMax - 1; row--, column++)
                    {
                        tryToAssignWild(column, row, sideExperienceData, indexer);
                        indexer++;
                    }
                    break;
                case 90:
                    for (; column <= columnMax - 1; column++)
                    {
                        tryToAssignWild(column, row, sideExperienceData, indexer);
                        indexer++;
                    }
                    break;
                case 135:

                    for (; column <= columnMax - 1 && row <= rowMax - 1; row++, column++)
                    {
                        tryToAssignWild(column, row, sideExperienceData, indexer);
                        indexer++;
                    }
                    break;
                case 180:

                    for (; row <= rowMax - 1; row++)
                    {
                        tryToAssignWild(column, row, sideExperienceData, indexer);
                        indexer++;
                    }
                    break;
                case 225:

                    for (; row <= rowMax - 1 && column >= 0; column--, row++)
                    {
                        tryToAssignWild(column, row, sideExperienceData, indexer);
                        indexer++;
                    }
                    break;
                case 270:

                    for (; column >= 0; column--)
                    {
                        tryToAssignWild(column, row, sideExperienceData, indexer);
                        indexer++;
                    }
                    break;
                case 315:

                    // Moves up and left, both indices falling together, until either reaches 0.
                    for (; column >= 0 && row >= 0; row--, column--)
                    {
                        tryToAssignWild(column, row, sideExperienceData, indexer);
                        indexer++;
                    }
                    break;
            }
            // Attached once, after the walk, so the side data carries the full path.
            symbolData.AddSideExperienceData(sideExperienceData);
        }

        /// <summary>
        /// Marks ordinary cells for conversion; every visited cell, converted or not, is added to
        /// the path under its step index so the path stays continuous.
        /// </summary>
        private void tryToAssignWild(int column, int row, WildPathSideExperienceSymbolData sideExperienceData, int indexer)
        {
            if (isNotASpecialSymbol(resultSymbols[column][row]))
            {
                wildLocations[column][row] = true;
                sideExperienceData.addVectorToSwappingDict(indexer,  new WildPathDataPack(new Vector2(column,row),true));
            }
            else
            {
                sideExperienceData.addVectorToSwappingDict(indexer, new WildPathDataPack(new Vector2(column,row),false));
            }
        }
        public bool shouldRewardBonus(ResultSet resultSet)
        {
            return false;
        }

        public void OnBeforeResultSetOddsGeneration()
        {
        }

        /// <summary>
        /// Always true, since this experience adds wilds and has no reward of its own to wait for.
        /// </summary>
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
            return 0l;
        }

        public void ModifyOddsData(List<OddsData> oddsData, bool inFreeSpins = false)
        {}

        public void ModifyWinningSymbolsCombinationWinsAfterCalculation(List<WinningSymbolsCombination> lineWins,
            List<WinningSymbolsCombination> specialWins)
        {}

        public int GetAdditionalFreeSpins()
        {
            return 0;
        }

        public void SetOddsData(List<OddsData> oddsData)
        {}

        /// <summary>
        /// Nothing to clear, because wildLocations and the cached grid are rebuilt at the start of
        /// every spin.
        /// </summary>
        public void Reset()
        {}

        public void ModifyResultSetAfterCalculation(ResultSet resultSet, long spentTotalBet, bool stickyWilds, long winAmount, long totalBet, long totalBetWithFeatureTax)
        {}

        public bool hasFollowUpSpin()
        {
            return false;
        }

        public void ModifyResultSetAfterCascade(ResultSet resultSet, List<ResultSymbolData> cascadedSymbols)
        {}

        public void addSideExperienceInitialData(ResultSet resultSet)
        {}

        public void OnAddedFreeSpins(int freeSpins)
        {}

        public void OnAddFlyingSackToSpinResult(ISpinResult spinresult)
        {}

        public void OnAddBonusToSpinResult(ISpinResult spinresult)
        {}
       
        /// <summary>
        /// Returns null because this experience draws its directions directly and has no odds
        /// parser.
        /// </summary>
        public ISideExperienceOdds getSideExperinceOddsParser()
        {
            return null;
        }

        public void onSpinEnded(ISpinResult spinResult)
        {}

        public void onGambleEnd(long gambleWin, long gambleBet)
        {}

        public void ModifyResultBeforeCascadeCalculation(ResultSet resultSet, long betInCoins, List<ResultSymbolData> cascadedSymbols) { }

        public bool shouldChangeBet(long bet, FOLLOW_UP_SPIN_TYPE followUpSpinType)
        {
            return false;
        }

        public long getNewBet(long bet)
        {
            return 0;
        }
    }
}
