/*
 * Runs a free-spin side feature where, when free spins start, one weighted feature symbol is
 * picked and its tagged constant reel set is swapped in. On each ordinary free spin it counts the
 * reels showing that symbol. If the pay table pays for that count, it arms a follow-up spin. On
 * the follow-up spin the grid is rewritten before calculation: the leftmost N reels become the
 * feature symbol and the rest the non-paying symbol. Winning lines are then redrawn so only the
 * reels that really held the symbol are drawn. After calculation, the triggering spin's
 * identifiers are copied back. State passes between spins through the m_ fields, so the
 * before-calculation, win-adjustment and after-calculation hooks depend on being called in that
 * spin order.
 */
using System;
using System.Collections.Generic;
using Facebook.Unity;
using UnityEngine;

namespace MelriRia
{
    public class ThunderCatSideExperience : ISideExperience
    {
        private MachineSettings m_MachineSettings;
        /// <summary>
        /// Candidate feature symbols from configuration; generateFeatureSymbolAndChangeReels picks
        /// one of them each time free spins are awarded.
        /// </summary>
        private ThunderCatFeatureSymbol[] m_ThunderCatSideFeatureSymbols;
        private SymbolsGeneratorConstReel m_SymbolsGenerator;
        private SpinResultsCalcualtor m_SpinResultsCalculator;
        /// <summary>
        /// Reported by hasFollowUpSpin; true from the spin that arms an expansion until the
        /// expansion spin itself runs.
        /// </summary>
        private bool m_HasFollowUpSpin;
        /// <summary>
        /// Armed by ModifyResultSetAfterCalculation and consumed by the next
        /// ModifyResultSetBeforeCalculation.
        /// </summary>
        private bool m_ShouldChangeReels;
        /// <summary>
        /// Marks the expansion spin so the two later hooks of that same spin adjust wins and
        /// restore symbols, then it is cleared.
        /// </summary>
        private bool m_IsResultSetWasChanged;
        private OddsData.SYMBOLS m_FeatureSymbol;
        private OddsData.SYMBOLS m_NonPayingSymbol;
        private PayTable m_PayTable;
        /// <summary>
        /// Reel-set tag of the chosen feature entry, handed to the symbols generator to swap in
        /// constant reels.
        /// </summary>
        private string m_FeatureReel;
        /// <summary>
        /// How many reels showed the feature symbol; on the expansion spin that many leftmost reels
        /// become the feature symbol.
        /// </summary>
        private int m_NumberOfReelsToChange;
        /// <summary>
        /// Free spins still owed as counted here; decremented only on ordinary spins, never on the
        /// expansion spin, and topped up by OnAddedFreeSpins.
        /// </summary>
        private int m_FreeSpins;
        /// <summary>
        /// The result set of the spin that armed the expansion; its grid is copied back after the
        /// expansion spin is calculated.
        /// </summary>
        private ResultSet m_LastResultSet;
        /// <summary>
        /// Indices of reels where the feature symbol was seen; filled after calculation and read on
        /// the following expansion spin.
        /// </summary>
        private List<int> m_ReelToExpandIndices;
        private LineDefinitions m_LineDefinitions;

        public ThunderCatSideExperience(SpinResultsCalcualtor spinResultsCalculator,
                                        ISymbolsGenerator symbolsGenerator,
                                        MachineSettings machineSettings,
                                        ThunderCatSideExperienceConfigurations thunderCatSideExperienceConfigurations)
        {
            m_ThunderCatSideFeatureSymbols = thunderCatSideExperienceConfigurations.m_FeatureSymbols;
            m_NonPayingSymbol = thunderCatSideExperienceConfigurations.NonPayingSymbol;
            m_MachineSettings = machineSettings;
            // Only a SymbolsGeneratorConstReel is accepted; any other generator makes this cast
            // throw InvalidCastException.
            m_SymbolsGenerator = (SymbolsGeneratorConstReel)symbolsGenerator;
            m_SpinResultsCalculator = spinResultsCalculator;
            m_PayTable = new PayTable(machineSettings);
            m_ReelToExpandIndices = new List<int>();
            m_LineDefinitions = new LineDefinitions(machineSettings.MACHINE_TABLE_TYPE);
        }

        // ISideExperience implementation
        public void setCompositeActiveMachines(int[] activeMachinesIDs) { }
        public bool shoudUseAverageBetNextSpin() { return false; }
        public long getAverageBetForNextSpin() { return 0; }
        public void onApplicationPause(bool isApplicationPaused) { }
        public bool shouldRewardBonus(ResultSet resultSet) { return false; }
        public void onMachineExit() { }
        public bool canCompleteExperience() { return false; }
        public bool canCompleteExperienceInCascade() { return false; }
        public long getReward() { return 0; }
        public void ModifyOddsData(List<OddsData> oddsData, bool inFreeSpins = false) { }
        public void SetOddsData(List<OddsData> oddsData) { }
        public void Reset() { }
        public void OnBeforeResultSetOddsGeneration() { }

        /// <summary>
        /// Runs before win calculation, so rewriting the grid here makes the payout use the
        /// expanded symbols.
        /// </summary>
        public void ModifyResultSetBeforeCalculation(ResultSet resultSet, long spinCount, bool stickyWilds, bool inFreeSpins, long betInCoins, int currentFreeSpins)
        {
            if (m_ShouldChangeReels)
            {
                ResultSymbolData[][] resultSymbolDataArray = resultSet.actualSymbolsArray.getResultSymbolsWithinDimensions();
                // Uses the reel count and indices stored when the previous spin armed the
                // expansion.
                expandFeatureSymbol(resultSymbolDataArray, m_NumberOfReelsToChange);
                m_ShouldChangeReels = false;
                m_HasFollowUpSpin = false;
                m_IsResultSetWasChanged = true;
                m_NumberOfReelsToChange = 0;
                // False tells the receiver not to animate reels, unlike the true sent when free
                // spins start.
                resultSet.AddSideExperienceResultData(new ThunderCatSideExperienceResultData(false, m_FeatureSymbol));
            }
            else
            {
                // A spin that found feature symbols but no paying count still left indices behind;
                // clearing them keeps them from marking the next expansion.
                m_ReelToExpandIndices.Clear();
            }
        }

        public void ModifyWinningSymbolsCombinationWinsAfterCalculation(List<WinningSymbolsCombination> lineWins, List<WinningSymbolsCombination> specialWins)
        {
            // Only the expansion spin rewrites wins; on other spins the indices are just cleared.
            if (m_IsResultSetWasChanged)
            {
                foreach (WinningSymbolsCombination winningCombination in lineWins)
                {
                    // Each Vector2 of a line gives the reel in x and the row in y, so x is
                    // compared against reel indices below.
                    Vector2[] lineDescriptions = m_LineDefinitions.lines[winningCombination.winningLine];
                    for (int i = 0; i < lineDescriptions.Length; i++)
                    {
                        Vector2 winningSymbolPosition = new Vector2(lineDescriptions[i].x, lineDescriptions[i].y);
                        // Existing winning positions are overwritten in order and missing ones
                        // appended, so every win ends up covering the whole line. For example, a
                        // 3-symbol win on a 5-position line gets its 3 entries replaced and 2 more
                        // added.
                        if (winningCombination.winningSymbols.Count > i)
                        {
                            winningCombination.winningSymbols[i] = winningSymbolPosition;
                        }
                        else
                        {
                            winningCombination.winningSymbols.Add(winningSymbolPosition);
                        }

                        // Positions on reels that did not really show the feature symbol are kept
                        // as winning but excluded from line drawing.
                        if (!m_ReelToExpandIndices.Contains((int)lineDescriptions[i].x))
                        {
                            winningCombination.winningSymbolsToIgnoreOnLineDrawing.Add(winningSymbolPosition);
                        }
                    }
                }
            }

            m_ReelToExpandIndices.Clear();
        }

        public void ModifyResultSetAfterCalculation(ResultSet resultSet, long spentTotalBet, bool stickyWilds, long winAmount, long totalBet, long totalBetWithFeatureTax)
        {
            // On the expansion spin only the restore and optional reel reset happen; the early
            // return skips the free-spin countdown and the scatter check.
            if (m_IsResultSetWasChanged)
            {
                // Copies the triggering spin's identifiers into this spin's grid after its payout
                // was computed from the expanded symbols.
                copyResultSymbolDataArrayToLastResult(resultSet.actualSymbols);
                m_IsResultSetWasChanged = false;
                // If the expansion came on the last free spin, the reels go back to normal here,
                // since the later reset is skipped by the return.
                if(m_FreeSpins == 0)
                {
                    m_SymbolsGenerator.resetReelToOriginalReel();
                }

                return;
            }

            if (m_FreeSpins > 0)
            {
                m_FreeSpins--;
                ResultSymbolData[][] resultSymbolDataArray = resultSet.actualSymbolsArray.getResultSymbolsWithinDimensions();
                // Also fills m_ReelToExpandIndices with every reel where the symbol appears.
                int numberOfFeatureSymbolOnDifferentReels =
                    getNumberOfFeatureSymbolOnDifferentReels(resultSymbolDataArray);
                if (numberOfFeatureSymbolOnDifferentReels > 0)
                {
                    // The pay table is indexed by reel count minus one. For example, the symbol on
                    // reels 0, 2 and 3 gives count 3 and reads entry 2 of the BET_MULTIPLIER
                    // values.
                    long reward = m_PayTable.getPayTableValue(m_FeatureSymbol,
                                                              PayTableValue.PayTableValueType.BET_MULTIPLIER,
                                                              numberOfFeatureSymbolOnDifferentReels - 1);
                    // A zero multiplier for that count means no expansion, and the gathered
                    // indices are dropped by the next spin's else branch.
                    if (reward > 0)
                    {
                        m_ShouldChangeReels = true;
                        m_HasFollowUpSpin = true;
                        m_NumberOfReelsToChange = numberOfFeatureSymbolOnDifferentReels;
                        m_LastResultSet = resultSet;
                    }
                }
            }

            // Also true on every spin outside free spins, so the scatter check below runs there as
            // well as on the last free spin.
            if (m_FreeSpins == 0)
            {
                m_FreeSpins = 0;
                // A separate calculation is made only to read whether a scatter hit and how many
                // free spins it grants.
                SpinResult spinResult = m_SpinResultsCalculator.calculate(resultSet,
                                                                          (int)spentTotalBet,
                                                                          (int)m_MachineSettings.NUMBER_OF_LINES,
                                                                          0,
                                                                          m_MachineSettings.data
                                                                              .winThresholdConfiguration, null,
                                                                          resultSet.SackWin);
                // The feature reels are dropped before deciding; a scatter re-applies a fresh
                // feature reel set just after.
                m_SymbolsGenerator.resetReelToOriginalReel();
                if (spinResult.hasScatter)
                {
                    m_ShouldChangeReels = false;
                    m_HasFollowUpSpin = false;
                    m_NumberOfReelsToChange = 0;
                    // Overwrites rather than adds to the counter, discarding any pending expansion
                    // state set above.
                    m_FreeSpins = spinResult.freeSpins;
                    generateFeatureSymbolAndChangeReels();
                    // True asks the receiver to animate the reel change for the newly picked
                    // feature symbol.
                    resultSet.AddSideExperienceResultData(new ThunderCatSideExperienceResultData(
                                                              true, m_FeatureSymbol));
                }
            }
        }

        public bool ShouldRecalculateBigWinsAfterCalculation(ResultSet resultSet)
        {
            return false;
        }

        public bool hasFollowUpSpin()
        {
            return m_HasFollowUpSpin;
        }

        public void ModifyResultSetAfterCascade(ResultSet resultSet, List<ResultSymbolData> cascadedSymbols)
        { }

        public void ModifyResultBeforeCascadeCalculation(ResultSet resultSet, long betInCoins, List<ResultSymbolData> cascadedSymbols)
        { }

        public bool shouldRewardScatter(ResultSet resultSet)
        {
            return false;
        }

        public void addSideExperienceInitialData(ResultSet resultSet)
        { }
        public void OnAddedFreeSpins(int freeSpins)
        {
            // Free spins granted elsewhere extend this class's own countdown.
            m_FreeSpins += freeSpins;
        }
        public void OnAddFlyingSackToSpinResult(ISpinResult spinresult)
        { }
        public void OnAddBonusToSpinResult(ISpinResult spinresult)
        { }
        public void onSpinEnded(ISpinResult spinResult)
        { }
        public int GetAdditionalFreeSpins() { return 0; }
        public void onGambleEnd(long gambleWin, long gambleBet) { }
        public ISideExperienceOdds getSideExperinceOddsParser() { return null; }
        public bool shouldChangeBet(long bet, FOLLOW_UP_SPIN_TYPE followUpSpinType)
        {
            return false;
        }

        public long getNewBet(long bet)
        {
            return 0;
        }

        private void generateFeatureSymbolAndChangeReels()
        {
            // Entries are drawn through Tools.getRandomProperty using their Weight; the picked
            // entry sets both the symbol and the reel tag.
            ThunderCatFeatureSymbol thunderCatFeatureSymbol =
                Tools.getRandomProperty(m_ThunderCatSideFeatureSymbols);
            m_FeatureSymbol = thunderCatFeatureSymbol.m_Symbol;
            m_FeatureReel = thunderCatFeatureSymbol.m_FeatureReel;
            m_SymbolsGenerator.SetConstantReelsDefinitionsByTag(m_FeatureReel);
        }

        private int getNumberOfFeatureSymbolOnDifferentReels(ResultSymbolData[][] resultSymbolDataArray)
        {
            int numberOfSymbolsInDifferentReels = 0;
            for (int i = 0; i < resultSymbolDataArray.Length; i++)
            {
                // Counts reels, not symbols, so a reel showing the feature symbol three times
                // still adds one.
                if (isSymbolAppearsOnReel(m_FeatureSymbol, resultSymbolDataArray[i]))
                {
                    numberOfSymbolsInDifferentReels++;
                    m_ReelToExpandIndices.Add(i);
                }
            }

            return numberOfSymbolsInDifferentReels;
        }

        private bool isSymbolAppearsOnReel(OddsData.SYMBOLS symbol, ResultSymbolData[] reel)
        {
            foreach (ResultSymbolData resultSymbolData in reel)
            {
                // The match is made against m_FeatureSymbol by its integer identifier.
                if (resultSymbolData.symbolIdentifier == (int)m_FeatureSymbol)
                {
                    return true;
                }
            }

            return false;
        }

        private void expandFeatureSymbol(ResultSymbolData[][] resultSymbolDataArray, int numberOfReels)
        {
            // Every cell gets symbol data naming the feature symbol; ShouldExpand is true only on
            // reels in m_ReelToExpandIndices.
            for (int i = 0; i < resultSymbolDataArray.Length; i++)
            {
                foreach (ResultSymbolData resultSymbolData in resultSymbolDataArray[i])
                {
                    ThunderCatSideExperienceSymbolData sideExperienceSymbolData = null;
                    if (m_ReelToExpandIndices.Contains(i))
                    {
                        sideExperienceSymbolData = new ThunderCatSideExperienceSymbolData(true);
                    }
                    else
                    {
                        sideExperienceSymbolData = new ThunderCatSideExperienceSymbolData(false);
                    }

                    sideExperienceSymbolData.NewItemIdentifier = m_FeatureSymbol.ToString();
                    sideExperienceSymbolData.NewSymbolIdentifier = (int)m_FeatureSymbol;
                    resultSymbolData.AddSideExperienceData(sideExperienceSymbolData);
                }
            }

            // Replacement goes by position, not by the stored indices. With 5 reels and count 3,
            // reels 0–2 become the feature symbol and reels 3–4 the non-paying symbol, and
            // secondary symbols are cleared everywhere.
            for (int i = 0; i < numberOfReels; i++)
            {
                foreach (ResultSymbolData resultSymbolData in resultSymbolDataArray[i])
                {
                    resultSymbolData.itemIdentifier = m_FeatureSymbol.ToString();
                    resultSymbolData.symbolIdentifier = (int)m_FeatureSymbol;
                    resultSymbolData._secondarySymbols.Clear();
                }
            }

            for (int i = numberOfReels; i < resultSymbolDataArray.Length; i++)
            {
                foreach (ResultSymbolData resultSymbolData in resultSymbolDataArray[i])
                {
                    resultSymbolData.itemIdentifier = m_NonPayingSymbol.ToString();
                    resultSymbolData.symbolIdentifier = (int)m_NonPayingSymbol;
                    resultSymbolData._secondarySymbols.Clear();
                }
            }
        }

        /// <summary>
        /// Requires m_LastResultSet to be set, which happens only when an expansion is armed.
        /// </summary>
        private void copyResultSymbolDataArrayToLastResult(ResultSymbolData[][] resultSymbolDataArray)
        {
            ResultSymbolData[][] lastResult =
                m_LastResultSet.actualSymbolsArray.getResultSymbolsWithinDimensions();
            for (int i = 0; i < resultSymbolDataArray.Length; i++)
            {
                // Every column is walked using the first column's length, so the grids are taken
                // to be rectangular and equal in size.
                for (int j = 0; j < resultSymbolDataArray[0].Length; j++)
                {
                    resultSymbolDataArray[i][j].itemIdentifier = lastResult[i][j].itemIdentifier;
                    resultSymbolDataArray[i][j].symbolIdentifier = lastResult[i][j].symbolIdentifier;
                }
            }
        }
    }

    /// <summary>
    /// One configurable feature option: its weight for the random pick, the symbol to expand and
    /// the reel-set tag used while it is active.
    /// </summary>
    [System.Serializable]
    public class ThunderCatFeatureSymbol : IWeightedProperty
    {
        public int m_Weight;
        public OddsData.SYMBOLS m_Symbol;
        public string m_FeatureReel;

        public int Weight
        {
            get { return m_Weight; }
        }
    }

    /// <summary>
    /// Per-spin result payload: ShouldAnimateReels is true when free spins start and false on the
    /// expansion spin, and FeatureSymbol names the active symbol.
    /// </summary>
    public class ThunderCatSideExperienceResultData : ISideExperienceResultData
    {
        public ThunderCatSideExperienceResultData(bool shouldAnimateReels, OddsData.SYMBOLS m_FeatureSymbol)
        {
            ShouldAnimateReels = shouldAnimateReels;
            FeatureSymbol = m_FeatureSymbol;
        }

        public bool ShouldAnimateReels { get; set; }
        public OddsData.SYMBOLS FeatureSymbol { get; set; }

        public SideExperienceDataType type
        {
            get
            {
                return SideExperienceDataType.THUNDERCAT_DATA;
            }
        }
    }

    /// <summary>
    /// Per-cell payload on the expansion spin; ShouldExpand marks reels that really showed the
    /// feature symbol, and the New identifiers always name the feature symbol.
    /// </summary>
    public class ThunderCatSideExperienceSymbolData : ISideExperienceSymbolData
    {
        public ThunderCatSideExperienceSymbolData(bool shouldExpand)
        {
            ShouldExpand = shouldExpand;
        }

        public bool ShouldExpand { get; set; }

        public string NewItemIdentifier { get; set; }

        public int NewSymbolIdentifier { get; set; }

        /// <summary>
        /// Symbol and Reel are not assigned anywhere in this class.
        /// </summary>
        public Symbol Symbol { get; set; }
        public Reel Reel { get; set; }

        public SideExperienceDataType type
        {
            get
            {
                return SideExperienceDataType.THUNDERCAT_DATA;
            }
        }
    }
}
