/*
 * Runs a self-contained golden-reels bonus inside result calculation. When at least three
 * triggering symbols land, ModifyResultSetAfterCalculation simulates extra spins on a private
 * five-reel set and totals their line wins. Each spin copies the previous spin's set, picks a
 * random offset per reel, scores three lines, then updates wild multipliers before the next spin
 * copies it again. The total stays in m_PendingWin, which getReward and canCompleteExperience
 * report until Reset clears it. The spins are attached to the result set as GoldenReelsResultData.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
    public class GoldenReelsSideExperience : ISideExperience
    {
        /// <summary>
        /// One paying line in a spin: the line's row offsets, the matched symbol objects, the
        /// paying symbol type, the win and the multiplier applied.
        /// </summary>
        public class LineWin
        {
            public int[] line;
            public Symbol[] symbols;
            public long win;
            public int symbolType;
            public int multiplier;

            public LineWin(int[] line, Symbol[] symbols, int symbol_type, long win, int multiplier)
            {
                this.symbolType = symbol_type;
                this.symbols = symbols;
                this.line = line;
                this.win = win;
                this.multiplier = multiplier;
            }
        }

        /// <summary>
        /// Snapshot of one simulated spin; reelsOffset holds one random start position per reel.
        /// </summary>
        public class SpinEvent
        {
            public Set set;
            public long win;

            public int[] reelsOffset;
            public LineWin[] lineWins;
        }

        /// <summary>
        /// Grid of symbol objects indexed [reel][position]; REEL_COUNT and REEL_SIZE come from the
        /// outer length and the first inner length.
        /// </summary>
        public class Set
        {
            public int REEL_COUNT;
            public int REEL_SIZE;

            public Symbol[][] symbols;

            /// <summary>
            /// Reads symbol types from the static setDefinition table; with the shown table that
            /// gives 5 reels of 12 positions, every multiplier starting at 0.
            /// </summary>
            public Set(int[][] set_definitions)
            {
                REEL_COUNT = setDefinition.Length;
                REEL_SIZE = setDefinition[0].Length;

                symbols = new Symbol[REEL_COUNT][];

                for (int reelIndex = 0; reelIndex < REEL_COUNT; reelIndex++)
                {
                    symbols[reelIndex] = new Symbol[REEL_SIZE];

                    for (int symbolIndex = 0; symbolIndex < REEL_SIZE; symbolIndex++)
                    {
                        symbols[reelIndex][symbolIndex] = new Symbol
                        {
                            type = setDefinition[reelIndex][symbolIndex],
                            multiplier = 0
                        };
                    }
                }
            }

            /// <summary>
            /// Deep copy with new Symbol objects, so multiplier changes on the copy leave the
            /// source untouched; this matters because win matching later compares symbols by
            /// reference.
            /// </summary>
            public Set(Set set)
            {
                REEL_COUNT = set.REEL_COUNT;
                REEL_SIZE = set.REEL_SIZE;

                symbols = new Symbol[REEL_COUNT][];

                for (int reelIndex = 0; reelIndex < REEL_COUNT; reelIndex++)
                {
                    symbols[reelIndex] = new Symbol[REEL_SIZE];

                    for (int symbolIndex = 0; symbolIndex < REEL_SIZE; symbolIndex++)
                    {
                        symbols[reelIndex][symbolIndex] = new Symbol
                        {
                            type = set.symbols[reelIndex][symbolIndex].type,
                            multiplier = set.symbols[reelIndex][symbolIndex].multiplier
                        };
                    }
                }
            }
        }

        public class Symbol
        {
            public int type;
            public int multiplier;
        }

        /// <summary>
        /// Symbol identifier in the main result that starts the feature; three or more are needed.
        /// </summary>
        public const int TRIGGERING_SYMBOL = 9;

        /// <summary>
        /// Types 0 to 4 also index rows of payTableDefinition; type 0 substitutes on lines and
        /// carries a growing multiplier.
        /// </summary>
        public const int SYMBOL_WILD = 0;
        public const int SYMBOL_ITEM01 = 1;
        public const int SYMBOL_ITEM02 = 2;
        public const int SYMBOL_ITEM03 = 3;
        public const int SYMBOL_ITEM04 = 4;

        public static readonly int[][] setDefinition =
        {
            new int[]{ 0, 3, 3, 3, 0, 1, 1, 1, 4, 2, 2, 2 },
            new int[]{ 0, 2, 2, 2, 4, 1, 1, 1, 0, 3, 3, 3 },
            new int[]{ 2, 2, 2, 4, 3, 3, 3, 0, 1, 1, 1, 0 },
            new int[]{ 1, 1, 1, 0, 2, 2, 2, 0, 3, 3, 3, 4 },
            new int[]{ 0, 3, 3, 3, 0, 1, 1, 1, 4, 2, 2, 2 },
        };

        /// <summary>
        /// For each reel, the position added to that reel's random offset; the three rows read
        /// offset+0, offset+1 and offset+2, giving three straight lines.
        /// </summary>
        public static readonly int[][] lineDefinitions =
        {
            new int[ 5 ],
            new int[]{ 1, 1, 1, 1, 1 },
            new int[]{ 2, 2, 2, 2, 2 },
        };

        /// <summary>
        /// Pays by symbol type (row) and match count minus one (column); columns 0 and 1 are zero,
        /// so a line needs three matching symbols to pay, and five wilds pay 80.
        /// </summary>
        public static readonly int[][] payTableDefinition =
        {
            new int[]{ 0, 0, 8,  40, 80  },
            new int[]{ 0, 0, 1,  2,  4  },
            new int[]{ 0, 0, 2,  3,  5  },
            new int[]{ 0, 0, 4,  8,  16  },
            new int[]{ 0, 0, 5,  12, 40 },
        };

        /// <summary>
        /// Sum of all simulated spin wins from the last trigger, kept until Reset.
        /// </summary>
        private long m_PendingWin = 0;

        private Set m_PreviousSet;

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

        public bool canCompleteExperience()
        {
            return m_PendingWin > 0;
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

        public bool canCompleteExperienceInCascade()
        {
            return false;
        }

        public long getReward()
        {
            return m_PendingWin;
        }

        public void ModifyOddsData(List<OddsData> oddsData, bool inFreeSpins = false)
        {

        }

        public void SetOddsData(List<OddsData> oddsData)
        {
        }

        /// <summary>
        /// Clears the pending total so canCompleteExperience turns false.
        /// </summary>
        public void Reset()
        {
            this.m_PendingWin = 0;
        }

        public void OnBeforeResultSetOddsGeneration()
        {
        }

        public void ModifyResultSetBeforeCalculation(ResultSet resultSet, long spinCount, bool stickyWilds, bool inFreeSpins, long betInCoins, int currentFreeSpins)
        {
        }

        public void ModifyWinningSymbolsCombinationWinsAfterCalculation(List<WinningSymbolsCombination> lineWins, List<WinningSymbolsCombination> specialWins)
        {
        }

        public void ModifyResultSetAfterCalculation(ResultSet resultSet, long spentTotalBet, bool stickyWilds, long winAmount, long totalBet, long totalBetWithFeatureTax)
        {
            List<ResultSymbolData> symbols = resultSet.actualSymbolsArray.getResultSymbolsListWithinDimensions();

            List<ResultSymbolData> bonusSymbols = symbols.FindAll(delegate(ResultSymbolData match) { return match.symbolIdentifier == TRIGGERING_SYMBOL; });

            // FindAll returns an empty list rather than null, so the count decides; fewer than
            // three triggers leaves the result set and m_PendingWin unchanged.
            if (bonusSymbols == null || bonusSymbols.Count < 3)
            {
                return;
            }

            foreach (ResultSymbolData data in bonusSymbols)
            {
                // Tags each trigger so ReelGoldenReels.HandleResultSymbol can attach the on-screen
                // symbol and reel to it.
                data.AddSideExperienceData(new GoldenReelsSymbolData());
            }

            // Two spins per trigger plus five: three triggers give 11 spins, four give 13.
            int spins = bonusSymbols.Count * 2 + 5;

            Set currentSet = new Set(setDefinition);

            SpinEvent[] spinEvents = new SpinEvent[spins];

            // Reset only after a trigger, so a new run's total replaces an earlier one instead of
            // adding to it.
            m_PendingWin = 0;

            for (int spinIndex = 0; spinIndex < spins; spinIndex++)
            {
                long win = 0;

                // Each spin works on a copy of the previous spin's set, carrying wild multipliers
                // forward while keeping earlier snapshots separate.
                Set set = new Set(currentSet);

                spinEvents[spinIndex] = new SpinEvent();

                var spinEvent = spinEvents[spinIndex];
                spinEvent.set = set;
                spinEvent.reelsOffset = new int[set.REEL_COUNT];

                int reelIndex = 0;
                int randomOffset = 0;

                for (reelIndex = 0; reelIndex < set.REEL_COUNT; reelIndex++)
                {
                    randomOffset = UnityEngine.Random.Range(0, set.REEL_SIZE);
                    spinEvent.reelsOffset[reelIndex] = randomOffset;
                }

                List<LineWin> winsList = new List<LineWin>();

                for (int lineIndex = 0; lineIndex < lineDefinitions.Length; lineIndex++)
                {

                    // Starts at -1 so after n matches it equals n-1, the pay table column for n
                    // symbols.
                    int targetIndex = -1;

                    List<Symbol> symbolsList = new List<Symbol>();

                    int symbolMultiplier = 1;

                    // The loop below sets this to the first non-wild symbol on the line; if every
                    // position is wild it ends on the last wild, so an all-wild line pays from row
                    // 0.
                    Symbol matchingSymbol = null;

                    // Search for target
                    for (int symbolIndex = 0; symbolIndex < set.REEL_COUNT; symbolIndex++)
                    {
                        // Wraps around the strip: offset 11 plus line position 2 on a 12-symbol
                        // reel gives 13 % 12 = 1.
                        int reelSymbolIndex = (lineDefinitions[lineIndex][symbolIndex] + spinEvent.reelsOffset[symbolIndex]) % set.REEL_SIZE;

                        matchingSymbol = set.symbols[symbolIndex][reelSymbolIndex];

                        if (matchingSymbol.type != SYMBOL_WILD)
                        {
                            break;
                        }
                    }

                    // Search for matches
                    for (int symbolIndex = 0; symbolIndex < set.REEL_COUNT; symbolIndex++)
                    {
                        int reelSymbolIndex = (lineDefinitions[lineIndex][symbolIndex] + spinEvent.reelsOffset[symbolIndex]) % set.REEL_SIZE;

                        Symbol currentSymbol = set.symbols[symbolIndex][reelSymbolIndex];

                        // Counts a run from the first reel and stops at the first symbol that is
                        // neither the target type nor a wild; leading wilds count toward the run.
                        if (matchingSymbol.type == currentSymbol.type || currentSymbol.type == SYMBOL_WILD)
                        {
                            targetIndex++;

                            symbolsList.Add(currentSymbol);

                            if (currentSymbol.type == SYMBOL_WILD)
                            {
                                // Wild multipliers add to a base of 1: wilds with multipliers 2
                                // and 3 give ×6, and wilds at 0 leave ×1.
                                symbolMultiplier += currentSymbol.multiplier;
                            }
                        }
                        else
                        {
                            break;
                        }
                    }

                    if (targetIndex > 0)
                    {
                        long lineWinAmount = payTableDefinition[matchingSymbol.type][targetIndex];

                        if (lineWinAmount > 0)
                        {
                            lineWinAmount *= symbolMultiplier;
                            // Integer division scales by bet: totalBet 100 gives ×4, so three
                            // type-3 symbols (pay 4) at multiplier 1 win 16; a totalBet below 25
                            // makes every line win zero.
                            lineWinAmount *= (totalBet / 25);

                            winsList.Add(new LineWin(lineDefinitions[lineIndex], symbolsList.ToArray(), matchingSymbol.type, lineWinAmount, symbolMultiplier));

                            win += lineWinAmount;
                        }
                    }
                }

                //Clear symbols with wins
                for (int symbolIndex = 0; symbolIndex < set.REEL_COUNT; symbolIndex++)
                {
                    for (int reelSymbolIndex = 0; reelSymbolIndex < set.REEL_SIZE; reelSymbolIndex++)
                    {
                        Symbol symbol = set.symbols[symbolIndex][reelSymbolIndex];

                        // Covers every strip position, not only the three scored rows, and changes
                        // only wilds.
                        if (symbol.type == SYMBOL_WILD)
                        {
                            bool hasMatch = false;

                            foreach (LineWin lineWin in winsList)
                            {
                                // Reference match, so only the exact wild objects used in a paying
                                // line this spin are found.
                                if (Array.Exists(lineWin.symbols, match => match == symbol))
                                {
                                    hasMatch = true;
                                    break;
                                }
                            }

                            if (hasMatch)
                            {
                                // A wild that paid drops to 0; every other wild gains 1, so a wild
                                // left out of wins for three spins carries multiplier 3.
                                symbol.multiplier = 0;
                            }
                            else
                            {
                                symbol.multiplier += 1;
                            }
                        }
                    }
                }

                // This set is already stored in spinEvent.set, so that snapshot holds the
                // multipliers after this spin's update; the next spin copies it.
                currentSet = set;

                spinEvent.lineWins = winsList.ToArray();
                spinEvent.win = win;

                m_PendingWin += win;
            }

            // The result data gets the same total that getReward returns later.
            resultSet.AddSideExperienceResultData(new GoldenReelsResultData(spinEvents, this.m_PendingWin));
        }

        public bool ShouldRecalculateBigWinsAfterCalculation(ResultSet resultSet)
        {
            return true;
        }

        public bool hasFollowUpSpin()
        {
            return false;
        }

        public void ModifyResultSetAfterCascade(ResultSet resultSet, List<ResultSymbolData> cascadedSymbols)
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
    }
}
