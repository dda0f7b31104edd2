/*
 * Multiplies a spin's win by random values drawn for every target symbol (wild by default) visible
 * on the reels, then reports the extra amount as this experience's reward. The engine calls
 * ModifyResultSetBeforeCalculation to record whether free spins are running, and later
 * ModifyResultSetAfterCalculation. That second call draws the multipliers from the configured
 * weights, tags each matching symbol with its value, and stores the reward in m_Reward. The reward
 * then drives getReward, canCompleteExperience and ShouldRecalculateBigWinsAfterCalculation until
 * Reset sets it back to zero.
 */
using System;
using UnityEngine;
using MelriRia;
using System.Collections.Generic;

namespace MelriRia {
    /*
     * SidexPerience: Wild Multiplier
     * 
     * When this experience is active, wild symbols that appear in the screen can multiply the win
     * The multiplier will happen anywhere on the screen
     * 
     * The way this works:
     * 1. Take the result symbols from the result set.
     * 2. Get each wild (Depending on settings, we merge them all into one winMultiplier or each symbol has its separate WinMultiplier)
     * 3. calculate the accumulated multiplier and add it to the result
     */
    public class WildMultiplierSideExperience : ISideExperience
    {
    
        /// <summary>
        /// When true, multipliers are applied only while inFreeSpins is set; the constructor
        /// replaces this default from configuration.
        /// </summary>
        private bool m_OnlyInScatter = true;
        private long winAmountToMultiply;

        private bool rewardShouldBeGiven;
        private bool isThereAWild;
        private long m_Reward;

        /// <summary>
        /// Copied in ModifyResultSetBeforeCalculation and read in ModifyResultSetAfterCalculation,
        /// so the before-hook must run first on each spin.
        /// </summary>
        private bool inFreeSpins;

        /// <summary>
        /// True draws one multiplier per spin for every matching symbol; false draws a fresh
        /// multiplier for each matching symbol.
        /// </summary>
        private bool m_UseSharedMultiplier;
    
        /// <summary>
        /// This initial wild value is overwritten by the configured target symbol in the
        /// constructor.
        /// </summary>
        private int m_TargetSymbolIdentifier = (int)OddsData.SYMBOLS.WILD;
   
        public WildMultiplierSideExperience(MachineSettings settings)
        {
            m_OnlyInScatter = settings.data.sideExperiencesConfiguration.wildMultiplierSideExperienceConfiguration.onlyInScatter;
            m_UseSharedMultiplier = settings.data.sideExperiencesConfiguration.wildMultiplierSideExperienceConfiguration.sharedMultiplier;

            wildMultiplierOdds = new WildMultiplierSideExperienceOdds(settings.data.sideExperiencesConfiguration.wildMultiplierSideExperienceConfiguration.multiplierValues);
            m_TargetSymbolIdentifier = (int)settings.data.sideExperiencesConfiguration.wildMultiplierSideExperienceConfiguration.targetSymbol;
        }

        public bool shouldRewardBonus(ResultSet resultSet)
        {
            return false;
        }

        public void OnBeforeResultSetOddsGeneration()
        {
        }

        public void onApplicationPause(bool isApplicationPaused)
        {
            
        }

        public bool shouldRewardScatter(ResultSet resultSet)
        {
            return false;
        }

        /// <summary>
        /// True only when the last calculation left a positive reward, meaning the multiplier
        /// product exceeded 1 on a positive win; Reset clears it.
        /// </summary>
        public bool ShouldRecalculateBigWinsAfterCalculation(ResultSet resultSet)
        {
            return m_Reward > 0;
        }

        public void setCompositeActiveMachines(int[] activeMachinesIDs)
        {
            
        }

        public void ModifyResultSetBeforeCalculation(ResultSet resultSet, long spinCount, bool stickyWilds, bool inFreeSpins, long betInCoins, int currentFreeSpins) {
            this.inFreeSpins = inFreeSpins;
        }

        public void onMachineExit()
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
        /// Walks every visible symbol, multiplies together the multipliers of each symbol matching
        /// m_TargetSymbolIdentifier, and turns the product into an added win.
        /// </summary>
        public void ModifyResultSetAfterCalculation(ResultSet resultSet, long spentTotalBet, bool stickyWilds, long winAmount, long totalBet, long totalBetWithFeatureTax)
        {
            // Outside free spins in free-spins-only mode, nothing is tagged and m_Reward is left
            // unchanged.
            if (m_OnlyInScatter && !inFreeSpins)
            {
                return;
            }

            // Starting at 1 means a screen with no matching symbols gives a product of 1 and a
            // reward of zero.
            var multiplierAccumulated = (long)1;
            var resultRows = resultSet.actualSymbolsArray.getResultSymbolsListWithinDimensions();
            // Stays 0 in per-symbol mode, and this 0 is what the result data reports as the shared
            // multiplier.
            var sharedMultiplier = (long)0;
            if (m_UseSharedMultiplier)
            {
                // Drawn once before the loop, even when no matching symbol appears.
                sharedMultiplier = getWildMultiplier();
            }

            foreach (var symbol in resultRows)
            {
                if (symbol.symbolIdentifier == m_TargetSymbolIdentifier)
                {
                    var winMultiplier = sharedMultiplier;
                    if (!m_UseSharedMultiplier)
                    {
                        //First of all Grab the Odds for Wild Multiplier, and return a random Multiplier
                        winMultiplier = getWildMultiplier();
                    }

                    // Per-symbol example: two wilds drawing 2 and 3 give 6; shared example: a draw
                    // of 2 over three wilds gives 8.
                    multiplierAccumulated *= winMultiplier;

                    // Set the symbol to sideExperience type
                    // Save the Random multiplier result, so it will be send to the Client
                    var sideExperienceData = new WildMultiplierSideExperienceSymbolData();
                    // The original identifiers are saved alongside the multiplier so each symbol
                    // carries its own drawn value into the side data.
                    sideExperienceData.origItemIdentifier = symbol.itemIdentifier;
                    sideExperienceData.origSymbolIdentifier = symbol.symbolIdentifier;
                    sideExperienceData.multiplier = winMultiplier;
                    symbol.AddSideExperienceData(sideExperienceData);
                }
            }

            // Build a Result to send to the client
            m_Reward = multiplierAccumulated * winAmount - winAmount;

            // The reward is the win beyond the original, e.g. product 6 and winAmount 100 give 600
            // - 100 = 500; a zero win always gives zero.
            var sideResult = new WildMultiplierSideExperienceResultData(sharedMultiplier, m_Reward);
            resultSet.AddSideExperienceResultData(sideResult);
        }

        public bool hasFollowUpSpin()
        {
            return false;
        }

        // Retrieve generated Random Multiplier from WildMultiplierSideExperienceOdds
        private long getWildMultiplier()
        {
            // Weighted draw: sums all weights, picks an integer below the total, then returns the
            // first entry whose running total exceeds it.
            var wildMultiplierWeights = wildMultiplierOdds.m_WildMultiplierWeights;
            var totalWeight = 0;
            for (var i = 0; i < wildMultiplierWeights.Length; i++)
            {
                totalWeight += wildMultiplierWeights[i].weight;
            }

            // The int overload of Range excludes its upper bound, so with weights 5,3,2 the value
            // is 0 to 9, and 6 falls past threshold 5 but under 8, giving the second entry.
            var randomValue = UnityEngine.Random.Range(0, totalWeight);

            var treshold = 0;
            for (var i = 0; i < wildMultiplierWeights.Length; i++)
            {
                treshold += wildMultiplierWeights[i].weight;
                if (randomValue < treshold)
                {
                    return (long)wildMultiplierWeights[i].value;
                }
            }
            // Reached only when no threshold exceeds the draw, e.g. all weights zero, where
            // Range(0,0) yields 0 and 0 < 0 never holds.
            return (long)wildMultiplierWeights[0].value;
        }

        public long getReward()
        {
            return m_Reward;
        }

        /// <summary>
        /// Same condition as ShouldRecalculateBigWinsAfterCalculation: completes only when extra
        /// win was produced.
        /// </summary>
        public bool canCompleteExperience()
        {
            return m_Reward > 0;
        }

        public void Reset()
        {
            m_Reward = 0L;
        }

      
        /// <summary>
        /// Built in the constructor from the configured multiplier values and also handed out by
        /// getSideExperinceOddsParser.
        /// </summary>
        private WildMultiplierSideExperienceOdds wildMultiplierOdds;

        public bool canCompleteExperienceInCascade()
        {
            return false;
        }
           
        public void OnAddBonusToSpinResult(ISpinResult spinResult)
        {}

        public void ModifyWinningSymbolsCombinationWinsAfterCalculation(List<WinningSymbolsCombination> lineWins,
            List<WinningSymbolsCombination> specialWins)
        {}
     
        public int GetAdditionalFreeSpins()
        {
            return 0;
        }

        public void ModifyResultSetAfterCascade(ResultSet resultSet, List<ResultSymbolData> cascadedSymbols)
        {}

        public ISideExperienceOdds getSideExperinceOddsParser()
        {
            return wildMultiplierOdds;
        }

        public void ModifyOddsData(List<OddsData> oddsData, bool inFreeSpin = false)
        {}

        public void SetOddsData(List<OddsData> oddsData)
        {}

        public void onSpinEnded(ISpinResult spinResult)
        {}

        public void addSideExperienceInitialData(ResultSet resultSet)
        {}

        public void onGambleEnd(long gambleWin, long gambleBet)
        {}

        public void OnAddedFreeSpins(int freeSpins)
        {}

        public void OnAddFlyingSackToSpinResult(ISpinResult spinResult)
        {}

        public void ModifyResultBeforeCascadeCalculation(ResultSet resultSet, long betInCoins, List<ResultSymbolData> cascadedSymbols)
        {}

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
