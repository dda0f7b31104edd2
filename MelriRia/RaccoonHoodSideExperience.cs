/*
 * Adds a chance-based raccoon side feature to spins by rewriting the symbols of a ResultSet around
 * the win calculation. The outer class holds the enabled variants in a fixed priority list. Before
 * each calculation, the first variant that is active, or rolls active, and survives its own checks
 * changes the grid. After calculation, every variant still active restores or records its changes
 * and reports an analytics event. Sword and arrows replace symbols from a configured list on a
 * spin with no win, bonus or scatter, and put the originals back afterward while keeping both in
 * per-symbol side data. The hammer runs across several spins and marks them on a shared odds
 * object until one of them wins or hits a bonus or scatter.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
    /// <summary>
    /// Most ISideExperience members here are no-ops or return fixed values. The real work is in the
    /// two ModifyResultSet calls and in hasFollowUpSpin.
    /// </summary>
    public sealed class RaccoonHoodSideExperience : ISideExperience
    {
        /// <summary>
        /// Variant tag stored in result and symbol data. WildLuckyArrows appears only on the result
        /// record; symbol data from wild arrows is still tagged LuckyArrows and has its
        /// HasWildExperience flag set.
        /// </summary>
        public enum RaccoonExperienceType
        {
            LuckySword,
            LuckyArrows,
            WildLuckyArrows,
            LuckyHammer
        }

        /// <summary>
        /// Which half of the grid an arrows-transformed symbol was taken from; it is stored per
        /// symbol.
        /// </summary>
        public enum RaccoonArrowsShot
        {
            Left,
            Right
        }

        /// <summary>
        /// Contract between the outer class and each variant. hasExperience is the active flag that
        /// both outer ModifyResultSet passes test, ShouldPlayExperience rolls and sets it, and the
        /// two Modify methods run before and after the win calculation of the same spin.
        /// </summary>
        private interface IRaccconHoodExperience
        {
            RaccoonExperienceType Type { get; }
            void ModifyResultSetBeforeCalculation(ResultSet resultSet);
            void ModifyResultSetAfterCalculation(ResultSet resultSet, long winAmount);
            bool ShouldPlayExperience();
            bool hasExperience { get; }
            bool hasFollowUpSpin();
        }

        /// <summary>
        /// Single-spin variant. On a spin that would pay nothing, every listed symbol inside the
        /// visible dimensions is replaced by a pick from the high list, and the originals come back
        /// after calculation.
        /// </summary>
        private sealed class LuckySwordExperience : IRaccconHoodExperience
        {
            private LuckySwordConfiguration m_LuckySwordConfig;
            private List<OddsData.SYMBOLS> m_LowSymbols;
            private List<WeightedSymbolOdds> m_HighSymbols;
            /// <summary>
            /// Set by ShouldPlayExperience, cleared when the pre-check finds a win, bonus or
            /// scatter, and cleared at the end of every after-calculation pass.
            /// </summary>
            private bool m_HasExperience;
            private SpinResultsCalcualtor m_SpinResultsCalculator;
            private int m_NumberOfLines;
            private WinThresholdConfiguration m_WinThresholdConfiguration;
            public RaccoonExperienceType Type
            {
                get { return RaccoonExperienceType.LuckySword; }
            }

            public LuckySwordExperience(LuckySwordConfiguration config, int numberOfLines, WinThresholdConfiguration winThresholdConfiguration, SpinResultsCalcualtor spinResultsCalculator)
            {
                m_LuckySwordConfig = config;
                m_LowSymbols = config.lowSymbolsList;
                m_HighSymbols = config.HighSymbols;
                m_SpinResultsCalculator = spinResultsCalculator;
                m_NumberOfLines = numberOfLines;
                m_WinThresholdConfiguration = winThresholdConfiguration;
            }

            public bool hasExperience
            {
                get { return m_HasExperience; }
            }

            public bool hasFollowUpSpin()
            {
                return false;
            }

            /// <summary>
            /// Range(0, 100) on ints yields 0 to 99, so experienceOdds works as a percentage. With
            /// 30, rolls 0 to 29 activate, which is 30 in 100; 0 never plays and 100 or more always
            /// plays.
            /// </summary>
            public bool ShouldPlayExperience()
            {
                int randomVal = UnityEngine.Random.Range(0, 100);
                m_HasExperience = m_LuckySwordConfig.experienceOdds > randomVal; ;
                return m_HasExperience;
            }

            public void ModifyResultSetBeforeCalculation(ResultSet resultSet)
            {
                // Trial calculation on the untouched grid, used only to learn whether the spin
                // already pays; the SpinResult is not kept.
                SpinResult spinResult = m_SpinResultsCalculator.calculate(resultSet, 1, m_NumberOfLines, 0, m_WinThresholdConfiguration, new Jackpot(1), resultSet.SackWin);

                // Any win, bonus or scatter cancels the experience for this spin and leaves the
                // grid as it is; the outer loop then goes on to the next variant.
                if (spinResult.winAmount > 0 || spinResult.hasBonus || spinResult.hasScatter)
                {
                    m_HasExperience = false;
                    return;
                }

                // Picks the cells whose symbol, cast to OddsData.SYMBOLS, is in the low list; the
                // loop below edits these objects in place.
                List<ResultSymbolData> lowSymbols = resultSet.actualSymbolsArray.getResultSymbolsListWithinDimensions().FindAll(x => m_LowSymbols.Contains((OddsData.SYMBOLS)x.symbolIdentifier));
                // The array is built once, so every pick in the loop draws from the same weights.
                var weights = m_HighSymbols.ToArray();

                foreach (var item in lowSymbols)
                {
                    // Each cell gets its own pick, so two replaced cells can end up with different
                    // symbols.
                    var weightedSymbol = Tools.getRandomProperty(weights);
                    // The originals must be captured in side data before the cell is overwritten
                    // below, because ModifyResultSetAfterCalculation reads OrigSymbolId and
                    // OrigItemId from this record and the cell reference to undo the change.
                    item.AddSideExperienceData(new RaccoonHoodSideExperienceSymbolData(RaccoonExperienceType.LuckySword,
                        new RaccoonHoodSideExperienceSymbolData.LuckySwordSymbolResultData((int)weightedSymbol.symbol, item.symbolIdentifier, weightedSymbol.itemIdentifier, item.itemIdentifier, item)));
                    item.itemIdentifier = weightedSymbol.itemIdentifier;
                    item.symbolIdentifier = (int)weightedSymbol.symbol;
                }

                // The result record is added even when no listed symbol was found; the experience
                // then stays active with nothing changed.
                resultSet.AddSideExperienceResultData(new RaccoonHoodSideExperienceResultData(RaccoonExperienceType.LuckySword, null));
            }

            public void ModifyResultSetAfterCalculation(ResultSet resultSet, long winAmount)
            {
                // Gathers all raccoon symbol data on the result set. Only LuckySword entries are
                // reversed, so the grid gets its original symbols back while the side data still
                // holds the new ids.
                List<ISideExperienceSymbolData> data = resultSet.GetSideExperienceSymbolData().FindAll(x => x.type == SideExperienceDataType.RACCOONHOOD_DATA);
                foreach (var item in data)
                {
                    var raccoonhoodData = (RaccoonHoodSideExperienceSymbolData)item;
                    if(raccoonhoodData.RaccoonExperienceDataType == RaccoonExperienceType.LuckySword)
                    {      
                        var luckySwordData = (RaccoonHoodSideExperienceSymbolData.LuckySwordSymbolResultData)raccoonhoodData.Data;
                        luckySwordData.SymbolData.itemIdentifier = luckySwordData.OrigItemId;
                        luckySwordData.SymbolData.symbolIdentifier = luckySwordData.OrigSymbolId;
                    }
                }
                // Reported on every run, with the win amount calculated from the modified grid.
                AnalyticsManager.sharedManager().reportEventWithStandardParameters("RACCOON", new Dictionary<string, string>
                {
                    {"type", RaccoonExperienceType.LuckySword.ToString() },
                    {"win_amount" , winAmount.ToString()}
                });
                // Clearing the flag means the next spin rolls afresh.
                m_HasExperience = false;
            }
        }

        /// <summary>
        /// Single-spin variant built twice, plain and wild. It picks a configured number of listed
        /// symbols split between the left and right halves of the grid and replaces them with
        /// weighted picks. The plain variant only runs on a spin with no win, bonus or scatter; the
        /// wild one skips that check.
        /// </summary>
        private sealed class LuckyArrowsExperience : IRaccconHoodExperience
        {
             private LuckyArrowsConfiguration m_LuckyArrowsConfiguration;
             private List<OddsData.SYMBOLS> m_SymbolsToSubList;
             private List<WeightedSymbolOdds> m_WeightedSymbols;
             private bool m_HasExperience;
             private int m_LeftLowSymbols;
             private int m_RightLowSymbols;
             private SpinResultsCalcualtor m_SpinResultsCalculator;
             private bool m_HasWildExperience;
             private int m_NumberOfLines;
             private WinThresholdConfiguration m_WinThresholdConfiguration;

            public RaccoonExperienceType Type
            {
                get { return RaccoonExperienceType.LuckyArrows; }
            }

            public LuckyArrowsExperience(LuckyArrowsConfiguration config, int numberOfLines, WinThresholdConfiguration winThresholdConfiguration, bool wildExperience = false, SpinResultsCalcualtor spinResultsCalculator = null)
            {
                m_LuckyArrowsConfiguration = config;
                m_SymbolsToSubList = config.symbolsToSubstituteList;
                m_WeightedSymbols = config.SymbolsTransfromIntoList;
                // Quota split: the left half gets the floor of half and the right half the rest.
                // For example, 5 gives left 2 and right 3, and 1 gives left 0 and right 1.
                m_LeftLowSymbols = config.numberOfSymbolsToTransform / 2;
                m_RightLowSymbols = config.numberOfSymbolsToTransform - m_LeftLowSymbols;
                m_HasWildExperience = wildExperience;
                m_SpinResultsCalculator = spinResultsCalculator;
                m_NumberOfLines = numberOfLines;
                m_WinThresholdConfiguration = winThresholdConfiguration;
            }

            public bool hasExperience
            {
                get { return m_HasExperience; }
            }

            public bool ShouldPlayExperience()
            {
                int randomVal = UnityEngine.Random.Range(0, 100);
                m_HasExperience = m_LuckyArrowsConfiguration.experienceOdds > randomVal; ;
                return m_HasExperience;
            }

            public bool hasFollowUpSpin()
            {
                return false;
            }

            public void ModifyResultSetBeforeCalculation(ResultSet resultSet)
            {
                // The wild variant counts as eligible without a trial calculation, so its
                // calculator is never used.
                bool hasLucky = m_HasWildExperience;
                SpinResult spinResult;
                if (!m_HasWildExperience)
                {
                    spinResult = m_SpinResultsCalculator.calculate(resultSet, 1, m_NumberOfLines, 0, m_WinThresholdConfiguration, new Jackpot(1), resultSet.SackWin);
                    hasLucky = !(spinResult.winAmount > 0 || spinResult.hasBonus || spinResult.hasScatter);
                }
                if (!hasLucky)
                {
                    m_HasExperience = false;
                    return;
                }


                // Splits the outer array of actualSymbols by index. With 5 columns, midLine is 2,
                // so columns 0 to 1 form the left half and 2 to 4 the right.
                int midLine = resultSet.actualSymbols.Length / 2;

                List<ResultSymbolData> symbolsOnFirstHalf = new List<ResultSymbolData>();
                List<ResultSymbolData> symbolsOnSecondHalf = new List<ResultSymbolData>();
                List<ResultSymbolData> transformSymbols = new List<ResultSymbolData>();

                for (int i = 0; i < midLine; i++)
                {
                    for (int j = 0; j < resultSet.actualSymbols[i].Length; j++)
                    {
                        if (m_SymbolsToSubList.Contains((OddsData.SYMBOLS)resultSet.actualSymbols[i][j].symbolIdentifier))
                        {
                            symbolsOnFirstHalf.Add(resultSet.actualSymbols[i][j]);
                        }
                    }
                }
                // If the left half is short of its quota and the column count is odd, the middle
                // column joins the left half and the scan restarts from scratch. For example, with
                // 5 columns, a left quota of 2 and only 1 candidate in columns 0 to 1, columns 0
                // to 2 are rescanned and the right half becomes 3 to 4.
                if (symbolsOnFirstHalf.Count < m_LeftLowSymbols && resultSet.actualSymbols.Length % 2 == 1)
                {
                    midLine++;
                    symbolsOnFirstHalf.Clear();
                    for (int i = 0; i < midLine; i++)
                    {
                        for (int j = 0; j < resultSet.actualSymbols[i].Length; j++)
                        {
                            if (m_SymbolsToSubList.Contains((OddsData.SYMBOLS)resultSet.actualSymbols[i][j].symbolIdentifier))
                            {
                                symbolsOnFirstHalf.Add(resultSet.actualSymbols[i][j]);
                            }
                        }
                    }
                }
                // The right half starts at the possibly moved midLine, so no column is counted in
                // both halves.
                for (int i = midLine; i < resultSet.actualSymbols.Length; i++)
                {
                    for (int j = 0; j < resultSet.actualSymbols[i].Length; j++)
                    {
                        if (m_SymbolsToSubList.Contains((OddsData.SYMBOLS)resultSet.actualSymbols[i][j].symbolIdentifier))
                        {
                            symbolsOnSecondHalf.Add(resultSet.actualSymbols[i][j]);
                        }
                    }
                }

                // Random removal trims each half down to its quota; a half at or below its quota
                // is left as it is.
                while (symbolsOnFirstHalf.Count > m_LeftLowSymbols)
                {
                    symbolsOnFirstHalf.RemoveAt(UnityEngine.Random.Range(0, symbolsOnFirstHalf.Count));
                }
                while (symbolsOnSecondHalf.Count > m_RightLowSymbols)
                {
                    symbolsOnSecondHalf.RemoveAt(UnityEngine.Random.Range(0, symbolsOnSecondHalf.Count));
                }

                WeightedSymbolOdds[] weights = m_WeightedSymbols.ToArray();
                transformSymbols.AddRange(symbolsOnFirstHalf);
                transformSymbols.AddRange(symbolsOnSecondHalf);

                // Both halves are capped at their quotas, so this sum matches only when each half
                // found its full quota. Otherwise no cell is changed and the experience is dropped
                // for this spin.
                if (transformSymbols.Count == m_RightLowSymbols + m_LeftLowSymbols)
                {
                    foreach (var item in transformSymbols)
                    {
                        var weightedSymbol = Tools.getRandomProperty(weights);
                        RaccoonArrowsShot direction = RaccoonArrowsShot.Left;
                        // Direction is Right only for cells taken from the right half.
                        if (symbolsOnSecondHalf.Contains(item))
                        {
                            direction = RaccoonArrowsShot.Right;
                        }
                        // As with the sword, the original ids and the cell are recorded before
                        // overwriting, along with the direction and the wild flag.
                        item.AddSideExperienceData(new RaccoonHoodSideExperienceSymbolData(RaccoonExperienceType.LuckyArrows,
                            new RaccoonHoodSideExperienceSymbolData.LuckyArrowsSymbolResultData((int)weightedSymbol.symbol, item.symbolIdentifier, weightedSymbol.itemIdentifier, item.itemIdentifier, item, direction, m_HasWildExperience)));
                        item.itemIdentifier = weightedSymbol.itemIdentifier;
                        item.symbolIdentifier = (int)weightedSymbol.symbol;
                    }
                    // Only the result record tells wild and plain arrows apart by type.
                    if(m_HasWildExperience)
                    {
                        resultSet.AddSideExperienceResultData(new RaccoonHoodSideExperienceResultData(RaccoonExperienceType.WildLuckyArrows, null));
                    }
                    else
                    {
                        resultSet.AddSideExperienceResultData(new RaccoonHoodSideExperienceResultData(RaccoonExperienceType.LuckyArrows, null));
                    }
                }
                else
                {
                    m_HasExperience = false;
                }
            }

            public void ModifyResultSetAfterCalculation(ResultSet resultSet, long winAmount)
            {
                // Only LuckyArrows-tagged entries are reversed. Analytics fires when any raccoon
                // symbol data is present, and the event type comes from this instance's wild flag.
                List<ISideExperienceSymbolData> data = resultSet.GetSideExperienceSymbolData().FindAll(x => x.type == SideExperienceDataType.RACCOONHOOD_DATA);
                bool reportAnalytics = false;
                foreach (var item in data)
                {
                    var raccoonhoodData = (RaccoonHoodSideExperienceSymbolData)item;
                    if (raccoonhoodData.RaccoonExperienceDataType == RaccoonExperienceType.LuckyArrows)
                    {
                        var luckyArrowsData = (RaccoonHoodSideExperienceSymbolData.LuckyArrowsSymbolResultData)raccoonhoodData.Data;
                        luckyArrowsData.SymbolData.itemIdentifier = luckyArrowsData.OrigItemId;
                        luckyArrowsData.SymbolData.symbolIdentifier = luckyArrowsData.OrigSymbolId;
                    }
                    if(!reportAnalytics)
                    {
                        reportAnalytics = true;
                    }
                }
                // Cleared whether or not anything was reported, so the next spin rolls again.
                m_HasExperience = false;
                if (reportAnalytics)
                {
                    string type = RaccoonExperienceType.LuckyArrows.ToString();
                    if (m_HasWildExperience)
                    {
                        type = RaccoonExperienceType.WildLuckyArrows.ToString();
                    }
                    AnalyticsManager.sharedManager().reportEventWithStandardParameters("RACCOON", new Dictionary<string, string>
                    {
                        {"type", type },
                        {"win_amount" , winAmount.ToString()}
                    });
                }
            }
        }
        /// <summary>
        /// Multi-spin variant that leaves the grid alone before calculation and acts after it. An
        /// active spin with no win, bonus or scatter starts or continues a sequence of follow-up
        /// spins marked with the "HammerOdds" identifier on the shared odds object. The sequence
        /// ends on the first spin that wins or has a bonus or scatter.
        /// </summary>
        private sealed class LuckyHammerExperience : IRaccconHoodExperience
        {
            private bool m_HasExperience;
            private LuckyHammerConfiguration m_LuckyHammerConfig;
            private bool m_HasFollowUpSpin;
            /// <summary>
            /// These two flags mark the current spin's place in the sequence and are copied into
            /// RaccoonHammerExperienceResultData.
            /// </summary>
            private bool m_IsFirstSpin;
            private bool m_IsLastSpin;
            private RaccoonhoodSideExperienceOdds m_Odds;
            /// <summary>
            /// Clone of the previous spin's result set, kept so that later spins can put its
            /// symbols back on the grid.
            /// </summary>
            private ResultSet m_PrevResultSet;

            public RaccoonExperienceType Type
            {
                get { return RaccoonExperienceType.LuckyHammer; }
            }

            public LuckyHammerExperience(LuckyHammerConfiguration luckyHammerConfiguration, RaccoonhoodSideExperienceOdds odds)
            {
                m_LuckyHammerConfig = luckyHammerConfiguration;
                m_Odds = odds;
            }

            public bool hasExperience
            {
                get
                {
                    return m_HasExperience;
                }
            }

            public bool ShouldPlayExperience()
            {
                // While a follow-up is pending there is no roll. The identifier is set again, and
                // m_HasExperience, still true, keeps the outer loop on this variant.
                if(m_HasFollowUpSpin)
                {
                    m_Odds.OddsIdentifier = "HammerOdds";
                    return true;
                }
                else
                {
                    // A fresh roll starts a new sequence, so the position flags are reset before
                    // it.
                    m_IsFirstSpin = true;
                    m_IsLastSpin = false;

                    int randomVal = UnityEngine.Random.Range(0, 100);
                    m_HasExperience = m_LuckyHammerConfig.experienceOdds > randomVal;
                    return m_HasExperience;
                }
            }

            public void ModifyResultSetBeforeCalculation(ResultSet resultSet)
            {
            }

            public void ModifyResultSetAfterCalculation(ResultSet resultSet, long winAmount)
            {
                // origResultSet becomes the previous spin's grid, then m_PrevResultSet is replaced
                // by a clone of this spin's grid before any cell below is swapped.
                ResultSet origResultSet = null;
                if(m_PrevResultSet != null)
                {
                    origResultSet = m_PrevResultSet.Clone();
                }
                m_PrevResultSet = resultSet.Clone();

                // Entered on an active spin with no win, bonus or scatter, or on a pending
                // follow-up that now has a win, bonus or scatter. A freshly rolled spin that
                // already pays goes to the else branch and ends the experience with no data.
                if ((hasExperience && winAmount == 0 && !resultSet.hasScatter && !resultSet.hasBonus) ||
                    (winAmount > 0 && m_HasFollowUpSpin)  ||
                    (m_HasFollowUpSpin && resultSet.hasScatter) ||
                    (m_HasFollowUpSpin && resultSet.hasBonus))
                {
                    // No win, bonus or scatter continues the sequence; anything else makes this
                    // spin the last and clears the identifier.
                    if (winAmount == 0 && !resultSet.hasBonus && !resultSet.hasScatter)
                    {
                        m_HasFollowUpSpin = true;
                        m_Odds.OddsIdentifier = "HammerOdds";
                    }
                    else
                    {
                        m_HasFollowUpSpin = false;
                        m_IsLastSpin = true;
                        m_Odds.OddsIdentifier = string.Empty;
                    }
                    // On every spin after the first, each cell records its freshly spun symbol in
                    // side data and is then set back to the previous spin's symbol.
                    if (!m_IsFirstSpin)
                    {
                        for (int i = 0; i < resultSet.actualSymbols.Length; i++)
                        {
                            for (int j = 0; j < resultSet.actualSymbols[0].Length; j++)
                            {
                                resultSet.actualSymbols[i][j].AddSideExperienceData(new RaccoonHoodSideExperienceSymbolData(
                                                                                    RaccoonExperienceType.LuckyHammer,
                                                                                    new RaccoonHoodSideExperienceSymbolData.LuckyHammerSymbolResultData(resultSet.actualSymbols[i][j].itemIdentifier, resultSet.actualSymbols[i][j].symbolIdentifier)));

                                resultSet.actualSymbols[i][j].itemIdentifier = origResultSet.actualSymbols[i][j].itemIdentifier;
                                resultSet.actualSymbols[i][j].symbolIdentifier = origResultSet.actualSymbols[i][j].symbolIdentifier;
                            }
                        }
                    }

                    // One result record per spin of the sequence, carrying its first and last
                    // flags.
                    resultSet.AddSideExperienceResultData(new RaccoonHoodSideExperienceResultData(RaccoonExperienceType.LuckyHammer, new RaccoonHoodSideExperienceResultData.RaccoonHammerExperienceResultData(m_IsFirstSpin, m_IsLastSpin)));

                    // Example: on spin 1, active and paying 0, a follow-up is set, nothing is
                    // swapped, and the data is first-not-last. On spin 2, paying 0, cells are
                    // swapped and the data is neither. On spin 3, which pays, the follow-up is
                    // cleared, cells are swapped, and the data is last.
                    if(m_IsFirstSpin)
                    {
                        m_IsFirstSpin = false;
                    }

                    // After the last spin, the flags go back to their start values and the
                    // experience ends.
                    if(m_IsLastSpin)
                    {
                        m_IsFirstSpin = true;
                        m_IsLastSpin = false;
                        m_HasExperience = false;
                    }

                    AnalyticsManager.sharedManager().reportEventWithStandardParameters("RACCOON", new Dictionary<string, string>
                    {
                        {"type", RaccoonExperienceType.LuckyHammer.ToString() },
                        {"win_amount" , winAmount.ToString()}
                    });
                }
                else
                {
                    // Any other case ends the experience, such as a freshly rolled spin that
                    // already pays.
                    m_HasExperience = false;
                }
            }

            public bool hasFollowUpSpin()
            {
                return m_HasFollowUpSpin;
            }
        }


        RaccoonHoodConfiguration m_Config;
        RaccoonhoodSideExperienceOdds m_Odds;
        /// <summary>
        /// Priority order is the construction order below: hammer, sword, arrows, wild arrows. Only
        /// enabled variants are added.
        /// </summary>
        List<IRaccconHoodExperience> raccconHoodExperienceList;


        public RaccoonHoodSideExperience(MachineSettings machineSettings, SpinResultsCalcualtor spinResultsCalculator)
        {
            raccconHoodExperienceList = new List<IRaccconHoodExperience>();
            // One odds object is shared by the hammer and getSideExperinceOddsParser, so the
            // identifier the hammer sets is what that parser returns.
            m_Odds = new RaccoonhoodSideExperienceOdds();
            m_Config = machineSettings.data.sideExperiencesConfiguration.raccoonHoodConfiguration;
            var luckySwordConfig = machineSettings.data.sideExperiencesConfiguration.raccoonHoodConfiguration.luckySwordConfiguration;
            var luckyArrowsConfig = machineSettings.data.sideExperiencesConfiguration.raccoonHoodConfiguration.luckyArrowsConfiguration;
            var luckyWildArrowsConfig = machineSettings.data.sideExperiencesConfiguration.raccoonHoodConfiguration.luckyWildArrowsConfiguration;
            var luckyHammerConfig = machineSettings.data.sideExperiencesConfiguration.raccoonHoodConfiguration.luckyHammerConfiguration;
            var numberLines = (int)machineSettings.NUMBER_OF_LINES;
            if(luckyHammerConfig.hasLuckyHammerExperience)
            {
                LuckyHammerExperience luckyHammer = new LuckyHammerExperience(luckyHammerConfig, m_Odds);
                raccconHoodExperienceList.Add(luckyHammer);
            }
            if (luckySwordConfig.hasLuckySwordExperience)
            {
                LuckySwordExperience luckySword = new LuckySwordExperience(luckySwordConfig, 
                    numberLines, machineSettings.data.winThresholdConfiguration, spinResultsCalculator);
                raccconHoodExperienceList.Add(luckySword);
            }

            if (luckyArrowsConfig.hasLuckyArrowsExperience)
            {
                LuckyArrowsExperience luckyArrows = new LuckyArrowsExperience(luckyArrowsConfig,
                    numberLines, machineSettings.data.winThresholdConfiguration, false, spinResultsCalculator);
                raccconHoodExperienceList.Add(luckyArrows);
            }
            if (luckyWildArrowsConfig.hasLuckyWildArrowsExperience)
            {
                // Wild arrows reuse the arrows class with their own nested configuration and no
                // calculator, since the wild path never calls one.
                LuckyArrowsExperience luckyArrows = new LuckyArrowsExperience(luckyWildArrowsConfig.luckyArrowsConfiguration,
                    numberLines, machineSettings.data.winThresholdConfiguration, true);
                raccconHoodExperienceList.Add(luckyArrows);
            }
           
        }

        /// <summary>
        /// No bonus is granted by this feature; its effect is only through symbol changes.
        /// </summary>
        public bool shouldRewardBonus(ResultSet resultSet)
        {
            return false;
        }

        /// <summary>
        /// True while any variant is active, including a hammer sequence between spins.
        /// </summary>
        public bool canCompleteExperience()
        {
            foreach (var item in raccconHoodExperienceList)
            {
                if (item.hasExperience)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Nothing is done during cascades; the feature acts only around the main calculation.
        /// </summary>
        public bool canCompleteExperienceInCascade()
        {
            return false;
        }

        /// <summary>
        /// No separate coin reward; any extra win comes from the changed grid.
        /// </summary>
        public long getReward()
        {
            return 0;
        }

        /// <summary>
        /// Odds data is left unchanged; the hammer steers odds only through the identifier on
        /// m_Odds.
        /// </summary>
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

        /// <summary>
        /// Walks the variants in priority order. An active variant is used without a new roll, and
        /// the others roll. A variant dropped by its own checks lets the walk go on to the next
        /// one; the first that stays active ends it, and later variants are not rolled that spin.
        /// </summary>
        public void ModifyResultSetBeforeCalculation(ResultSet resultSet, long spinCount, bool stickyWilds, bool inFreeSpins, long betInCoins, int currentFreeSpins)
        {
            foreach (var item in raccconHoodExperienceList)
            {
                if (item.hasExperience || item.ShouldPlayExperience())
                {
                    item.ModifyResultSetBeforeCalculation(resultSet);
                    if (item.hasExperience)
                    {
                        break;
                    }
                }
            }
        }

        public void ModifyWinningSymbolsCombinationWinsAfterCalculation(List<WinningSymbolsCombination> lineWins, List<WinningSymbolsCombination> specialWins)
        {
      
        }

        /// <summary>
        /// Every variant still active finishes its spin: sword and arrows restore symbols and clear
        /// themselves, and the hammer decides whether to continue.
        /// </summary>
        public void ModifyResultSetAfterCalculation(ResultSet resultSet, long spentTotalBet, bool stickyWilds, long winAmount, long totalBet, long totalBetWithFeatureTax)
        {
            foreach (var item in raccconHoodExperienceList)
            {
                if(item.hasExperience)
                {
                    item.ModifyResultSetAfterCalculation(resultSet, winAmount);
                }
            }
        }

        /// <summary>
        /// Big wins are not recalculated after the changes.
        /// </summary>
        public bool ShouldRecalculateBigWinsAfterCalculation(ResultSet resultSet)
        {
            return false;
        }

        /// <summary>
        /// Sword and arrows always answer false, so only the hammer can make this true.
        /// </summary>
        public bool hasFollowUpSpin()
        {
            foreach (var item in raccconHoodExperienceList)
            {
                if (item.hasFollowUpSpin())
                {
                    return true;
                }
            }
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

        public void onMachineExit()
        {
        }

        public void onApplicationPause(bool isApplicationPaused)
        {
        }

        public void onGambleEnd(long gambleWin, long gambleBet)
        {
        }

        /// <summary>
        /// The bet is never changed for follow-up spins.
        /// </summary>
        public bool shouldChangeBet(long bet, FOLLOW_UP_SPIN_TYPE followUpSpinType)
        {
            return false;
        }

        public long getNewBet(long bet)
        {
            return 0;
        }

        /// <summary>
        /// Returns the shared odds object, whose identifier reflects the hammer's current state.
        /// </summary>
        public ISideExperienceOdds getSideExperinceOddsParser()
        {
            return m_Odds;
        }

        /// <summary>
        /// No average-bet override for the next spin; getAverageBetForNextSpin returns 0 to match.
        /// </summary>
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
