/*
 * Keeps a charge counter per premium bet level, fills it from NORMAL_8 symbols and spends it by
 * turning random eligible symbols wild. The constructor sizes the counters from the premium bet
 * list; each spin maps its bet to an index with setCurrentBar, then chargeBarAndAssignParticles
 * adds one per NORMAL_8 and setSymbolsToWild spends the charge on the grid. Cascade steps add
 * charge only from newly dropped symbols but spend it across the whole grid, using the bar chosen
 * at the start of the spin. Changed cells carry symbol data with particle and wild flags and the
 * original identifiers.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
    public class TeslaSideExperience : ISideExperience
    {
        private int currentBar;
        /// <summary>
        /// Charge per bet level, indexed like betList, so each bet keeps its own count when the bet
        /// changes; Reset does not clear it.
        /// </summary>
        private int[] barToValueArray;
        private List<int> betList;
        private MachineSettings settings;

        public TeslaSideExperience(MachineSettings machineSettings)
        {
            settings = machineSettings;
            betList = AppSettingsManager.Instance.CompletePremiumBetList;
            
            // One counter per premium bet entry, all starting at zero.
            barToValueArray = new int[betList.Count];
            for (int i = 0; i < barToValueArray.Length; i++)
            {
                barToValueArray[i] = 0;
            }
        }

        private void setCurrentBar(long bet)
        {   
            // Multiplying before dividing keeps the fraction from being lost early; the result is
            // truncated to an int. A bet of 50 on 20 lines with a coin value of 100 gives 1000 /
            // 100 = 10.
            int premiumBet = (int) (bet * (int)settings.NUMBER_OF_LINES /
                                    settings.data.premiumCoinConfigurations.PremiumCoinValueInCoins);

            // The last matching entry wins; if none matches, currentBar keeps its previous value,
            // which is 0 before any match.
            for (int i = 0; i < betList.Count; i++)
            {
                if (betList[i] == premiumBet)
                {
                    currentBar = i;
                }
            }
        }
        public void ModifyResultSetBeforeCalculation(ResultSet resultSet, long spinCount, bool stickyWilds, bool inFreeSpins, long betInCoins,
            int currentFreeSpins)
        {
            setCurrentBar(betInCoins);
            ResultSymbolData[][] resultSymbolData = resultSet.actualSymbols;
            List<ResultSymbolData> symbolsList = new List<ResultSymbolData>();
            for (int i = 0; i < resultSymbolData.Length; i++)
            {
                // The inner bound uses reel 0's length for every reel, so the grid is expected to
                // be rectangular.
                for (int j = 0; j < resultSymbolData[0].Length; j++)
                {
                    symbolsList.Add(resultSymbolData[i][j]);
                }
            }
            
            // Charging runs before spending, so NORMAL_8 symbols from this spin can be spent at
            // once; a NORMAL_8 cell is itself eligible to turn wild.
            chargeBarAndAssignParticles(symbolsList);
            setSymbolsToWild(symbolsList);
        }

        public void ModifyResultBeforeCascadeCalculation(ResultSet resultSet, long betInCoins, List<ResultSymbolData> cascadedSymbols)
        {
            for (int i = 0; i < resultSet.actualSymbols.Length; i++)
            {
                for (int j = 0; j < resultSet.actualSymbols[0].Length; j++)
                {
                    // Side experience data from the previous step is cleared from every cell
                    // before new flags are attached.
                    resultSet.actualSymbols[i][j].ClearSideExperienceData();
                }
            }
            // Only the newly dropped symbols add charge, so symbols that stayed in place are not
            // counted again; currentBar is not recalculated here.
            chargeBarAndAssignParticles(cascadedSymbols);
            ResultSymbolData[][] resultSymbolData = resultSet.actualSymbols;
            List<ResultSymbolData> symbolsList = new List<ResultSymbolData>();
            for (int i = 0; i < resultSymbolData.Length; i++)
            {
                for (int j = 0; j < resultSymbolData[0].Length; j++)
                {
                    symbolsList.Add(resultSymbolData[i][j]);
                }
            }
            setSymbolsToWild(symbolsList);
        }

        public void ModifyResultSetAfterCascade(ResultSet resultSet, List<ResultSymbolData> cascadedSymbols)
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

        private void chargeBarAndAssignParticles(List<ResultSymbolData> symbolList)
        {
            foreach (var symbol in symbolList)
            {
                if (symbol.itemIdentifier == "NORMAL_8")
                {
                    barToValueArray[currentBar]++;                
                    symbol.AddSideExperienceData(new TeslaSideExperienceSymbolData(true, false));
                }
            }
        }

        private void setSymbolsToWild(List<ResultSymbolData> symbolsList)
        {        
            List<ResultSymbolData> actualSymbols = new List<ResultSymbolData>();

            foreach (var symbol in symbolsList)
            {
                // Scatter, bonus, jackpot and existing wild symbols are never converted.
                if (symbol.itemIdentifier != "SCATTER"
                    && symbol.itemIdentifier != "BONUS"
                    && symbol.itemIdentifier != "JACKPOT"
                    && symbol.itemIdentifier != "WILD")
                {
                    actualSymbols.Add(symbol);
                }
            }
            
            // Below ten, the charge turns one random eligible symbol wild per call; from ten up,
            // it converts up to ten at once. With no eligible symbols, a charge below ten is kept.
            if (barToValueArray[currentBar] == 0)
            {
                return;
            }
            else if (barToValueArray[currentBar] < 10)
            {            
                if (actualSymbols.Count > 0)
                {
                    ResultSymbolData wildSymbol = actualSymbols[UnityEngine.Random.Range(0, actualSymbols.Count)];
                    setSymbolWild(wildSymbol);
                    barToValueArray[currentBar]--;
                }
            }
            else
            {
                // With more than ten eligible symbols the charge is capped at ten and random
                // removals leave exactly ten: a charge of 14 with 12 eligible drops to 10, two are
                // removed, ten turn wild and the charge ends at 0. With 8 eligible no cap applies,
                // all 8 turn wild and 14 ends at 6.
                if (actualSymbols.Count > 10)
                {
                    barToValueArray[currentBar] = 10;
                    // Runs Count minus 10 times, removing one random entry each pass.
                    for (int i = actualSymbols.Count - 10; i > 0; i--)
                    {
                        actualSymbols.RemoveAt(UnityEngine.Random.Range(0,actualSymbols.Count));
                    }
                }

                foreach (var actualSybmol in actualSymbols)
                {
                    setSymbolWild(actualSybmol);
                }

                // With exactly ten eligible symbols the cap is skipped, so a charge of 12 ends at
                // 2.
                barToValueArray[currentBar] -= actualSymbols.Count;
            }
        }
        

        private void setSymbolWild(ResultSymbolData symbolToTurnWild)
        {
            bool hasModifiedSideExperiencesResultData = false;
            // A cell charged this step already has TESLA_DATA, which is updated in place so it
            // carries both the particle and wild flags; other cells get new data with only the
            // wild flag.
            foreach (var data in symbolToTurnWild.sideExperiences)
            {
                if (data.type == SideExperienceDataType.TESLA_DATA)
                {
                    hasModifiedSideExperiencesResultData = true;
                    ((TeslaSideExperienceSymbolData) data).shouldTurnWild = true;
                    ((TeslaSideExperienceSymbolData) data).originalItemIdentifier =
                        symbolToTurnWild.itemIdentifier;
                    ((TeslaSideExperienceSymbolData) data).originalSymbolIdentifier =
                        symbolToTurnWild.symbolIdentifier;
                }
            }

            if (!hasModifiedSideExperiencesResultData)
            {
                TeslaSideExperienceSymbolData symbolData =
                    new TeslaSideExperienceSymbolData(false, true);
                symbolData.originalItemIdentifier = symbolToTurnWild.itemIdentifier;
                symbolData.originalSymbolIdentifier = symbolToTurnWild.symbolIdentifier;
                symbolToTurnWild.AddSideExperienceData(symbolData);            
            }

            // The originals were saved above, before being overwritten here.
            symbolToTurnWild.itemIdentifier = "WILD";
            symbolToTurnWild.symbolIdentifier = (int) OddsData.SYMBOLS.WILD;
        }

        public bool canCompleteExperienceInCascade()
        {
            return true;
        }

        public bool shouldRewardBonus(ResultSet resultSet)
        {
            return false;
        }

        public void onApplicationPause(bool isApplicationPaused)
        {
        }

        /// <summary>
        /// Always reports completable, both normally and in cascades.
        /// </summary>
        public bool canCompleteExperience()
        {
            return true;
        }

        public void ModifyResultSetAfterCalculation(ResultSet resultSet, long spentTotalBet, bool stickyWilds, long winAmount, long totalBet,
            long totalBetWithFeatureTax)
        {
        }
        
        public long getReward()
        {
            return 0;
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

        public void ModifyWinningSymbolsCombinationWinsAfterCalculation(List<WinningSymbolsCombination> lineWins,
            List<WinningSymbolsCombination> specialWins)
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

        public void onMachineExit()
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

    public class TeslaSideExperienceResultData : ISideExperienceResultData
    {
        public bool hasSpecialFeature;
        
        public SideExperienceDataType type {
            get { return SideExperienceDataType.TESLA_DATA; }
        }
    }

    public class TeslaSideExperienceSymbolData : ISideExperienceSymbolData
    {
        public Reel reelObject;
        public Symbol symbol;
        /// <summary>
        /// Set when the symbol added charge to the bar.
        /// </summary>
        public bool shouldShootParticles;
        public bool shouldTurnWild;
        /// <summary>
        /// Identifiers the cell had before it was turned wild.
        /// </summary>
        public string originalItemIdentifier;
        public int originalSymbolIdentifier;
        
        public TeslaSideExperienceSymbolData(bool shouldShootParticlesToBar, bool shouldTurnWild)
        {
            shouldShootParticles = shouldShootParticlesToBar;
            this.shouldTurnWild = shouldTurnWild;
        }
        
        public SideExperienceDataType type {
            get { return SideExperienceDataType.TESLA_DATA; }
        }
    }
}
