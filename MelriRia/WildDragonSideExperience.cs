/*
 * Runs a two-state Wild Dragon feature that turns regular symbols into wilds. In Buildup, each
 * pre-calculation step rolls the display odds. A hit moves the state to Completed, marks the
 * result set and converts NORMAL_1 to NORMAL_8 cells to WILD using the replace odds; a miss leaves
 * the grid alone. After calculation, a spin still in Buildup may tag one existing WILD with a
 * randomly picked symbol record. Completed lasts until Reset, and canCompleteExperience is true
 * only in that state. Free spins switch to the free-spin odds.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia {
    public class WildDragonSideExperience : ISideExperience{
        private MachineSettings settings;
        private WildDragonSideExperienceOdds odds;
        private enum State { Buildup, Completed }

        /// <summary>
        /// The only identifiers that can become WILD, and the pool the buildup step draws a name
        /// from. Each name must also be an OddsData.SYMBOLS member, or Enum.Parse fails.
        /// </summary>
        List<string> _possibleSymbolsToReplace = new List<string>
        {
            "NORMAL_1",
            "NORMAL_2",
            "NORMAL_3",
            "NORMAL_4",
            "NORMAL_5",
            "NORMAL_6",
            "NORMAL_7",
            "NORMAL_8",
        };

        private long _spinCount;
        private State _currState;

        public WildDragonSideExperience(MachineSettings machineSettings) {
            settings = machineSettings;
            odds = new WildDragonSideExperienceOdds(machineSettings);
            // Sets the state to Buildup. Calling Reset later returns a completed experience to
            // Buildup.
            Reset();
        }

        public bool shouldRewardBonus(ResultSet resultSet) {
            return false;
        }
        
        public void OnBeforeResultSetOddsGeneration() {

        }

        public bool shouldRewardScatter(ResultSet resultSet) {
            return false;
        }
        
        public bool ShouldRecalculateBigWinsAfterCalculation (ResultSet resultSet) {
            return false;
        }
        
        public void ModifyWinningSymbolsCombinationWinsAfterCalculation (List<WinningSymbolsCombination> lineWins, List<WinningSymbolsCombination> specialWins) {
            
        }
        
        public int GetAdditionalFreeSpins() {
            return 0;
        }
        
        public void onGambleEnd (long gambleWin, long gambleBet) {
        }
        
        public void ModifyOddsData (List<OddsData> oddsData, bool inFreeSpin = false) {
        }
        
        public void setCompositeActiveMachines(int[] activeMachinesIDs) {
        }

        public void onMachineExit() {
        }

        public void onApplicationPause(bool isApplicationPaused) {
        }
    	
        public bool shoudUseAverageBetNextSpin() {
            return false;
        }

        public long getAverageBetForNextSpin() {
            return 0;
        }

        public void onSpinEnded(ISpinResult spinResult) {
        }
        
        public void SetOddsData (List<OddsData> oddsData) {
        }

        public ISideExperienceOdds getSideExperinceOddsParser() {
            return odds;
        }

        public bool shouldChangeBet (long bet, FOLLOW_UP_SPIN_TYPE followUpSpinType) {
            return false;
        }

        public long getNewBet (long bet) {
            return 0;
        }

        public bool hasFollowUpSpin() {
            return false;
        }

        public bool canCompleteExperience() {
            return _currState == State.Completed;
        }

        public bool canCompleteExperienceInCascade() {
            return false;
        }

        public void Reset() {
            _currState = State.Buildup;
        }

        public long getReward() {
            return 0;
        }

        /// <summary>
        /// Checks run in this order: the sticky-wild opt-out, the choice between normal and
        /// free-spin odds, then the state. Once the state is Completed, every later call returns
        /// before touching the grid, so the conversion happens on at most one spin between resets.
        /// </summary>
        public void ModifyResultSetBeforeCalculation(ResultSet resultSet, long spinCount, bool stickyWilds, bool inFreeSpins, long betInCoins, int currentFreeSpins) {
            _spinCount = spinCount;
            if (odds.DisableDuringStickyWilds) {
                if (stickyWilds) {
                    return;
                }
            }


            float symbolReplaceOdds = odds.SymbolReplaceOdds;
            float displayOdds = odds.ExperienceDisplayOdds;

            if (inFreeSpins) {
                symbolReplaceOdds = odds.FreeSpinSymbolReplaceOdds;
                displayOdds = odds.FreeSpinExperienceDisplayOdds;
            }

            switch (_currState) {
                case State.Buildup:
                    // Unity's float Random.Range includes both ends. With display odds of 0.25, a
                    // roll of 0.1 completes the experience, while a roll of 0.3 returns without
                    // changing anything.
                    float roll = UnityEngine.Random.Range(0f, 1f);
                    bool valid = roll < displayOdds;
                    if (valid) {
                        _currState = State.Completed;
                        resultSet.AddSideExperienceResultData(new WildDragonSideExperienceResultData(true));
                    } else {
                        return;
                    }
                    break;
                case State.Completed:
                    return;
            }


            ResultSymbolData[][] symbols;

            symbols = resultSet.actualSymbolsArray.getResultSymbolsWithinDimensions();

            int displayCount = 0;

            // Each eligible cell rolls on its own and converts when its roll is at most the
            // replace odds. With odds of 0.2, a roll of 0.15 makes a WILD and a roll of 0.35 keeps
            // the symbol. The old item and id are saved in the cell's side data.
            for (int i = 0; i < symbols.Length; i++) {
                for (int j = 0; j < symbols[i].Length; j++) {
                    if (_possibleSymbolsToReplace.Contains(symbols[i][j].itemIdentifier)) {
                        float rand = UnityEngine.Random.Range(0f, 1f);

                        if (rand > symbolReplaceOdds) {
                            continue;
                        }

                        string oldItem = symbols[i][j].itemIdentifier;
                        int oldIdentifier = symbols[i][j].symbolIdentifier;

                        symbols[i][j].itemIdentifier = "WILD";
                        symbols[i][j].symbolIdentifier = (int)OddsData.SYMBOLS.WILD;

                        displayCount++;

                        symbols[i][j].AddSideExperienceData(new WildDragonSideExperienceSymbolData(oldItem, oldIdentifier));

                    }
                }
            }

            // The state has already moved to Completed by this point, so phase always reports
            // Completed from this step.
            AnalyticsManager.sharedManager().reportEventWithStandardParameters("WILD_DRAGON", new Dictionary<string, string> { { "numberOfWilds", displayCount.ToString() }, { "phase", _currState.ToString() } });
        }
        
        /// <summary>
        /// Sticky wilds always skip this step, whatever DisableDuringStickyWilds says. The step
        /// acts only while still in Buildup, so it never fires on the spin that completed the
        /// experience.
        /// </summary>
        public void ModifyResultSetAfterCalculation (ResultSet resultSet, long spentTotalBet, bool stickyWilds, long winAmount, long totalBet, long totalBetWithFeatureTax) {
            if (stickyWilds) {
                return;
            }

            if (_currState == State.Buildup) {
                float roll = UnityEngine.Random.Range(0f, 1f);
                if (roll < odds.BuildupDisplayOdds) {

                    ResultSymbolData[][] symbols;

                    symbols = resultSet.actualSymbolsArray.getResultSymbolsWithinDimensions();

                    List<ResultSymbolData> displays = new List<ResultSymbolData>();

                    for (int i = 0; i < symbols.Length; i++) {
                        for (int j = 0; j < symbols[i].Length; j++) {
                            if (symbols[i][j].itemIdentifier == "WILD") {
                                displays.Add(symbols[i][j]);
                            }
                        }
                    }

                    // With no WILD on the grid there is no tease, no marker and no analytics
                    // event, even after a successful roll.
                    if (displays.Count > 0) {
                        // The integer Random.Range excludes its upper bound, so every one of the
                        // eight names and every found wild can be picked. The chosen cell stays
                        // WILD; it only gains a record naming the picked symbol, and the state
                        // stays Buildup.
                        string pickedSymbol = _possibleSymbolsToReplace[UnityEngine.Random.Range(0, _possibleSymbolsToReplace.Count)];
                        ResultSymbolData pickedDisplay = displays[UnityEngine.Random.Range(0, displays.Count)];
                        // Enum.Parse throws ArgumentException if the picked name is not a member
                        // of OddsData.SYMBOLS.
                        int id = (int)Enum.Parse(typeof(OddsData.SYMBOLS), pickedSymbol);
                        pickedDisplay.AddSideExperienceData(new WildDragonSideExperienceSymbolData(pickedSymbol, id));
                        resultSet.AddSideExperienceResultData(new WildDragonSideExperienceResultData(false));
                        AnalyticsManager.sharedManager().reportEventWithStandardParameters("WILD_DRAGON", new Dictionary<string, string> { { "numberOfWilds", "1" }, { "phase", _currState.ToString() } });
                    }
                }
            }
        }
        
        public void ModifyResultSetAfterCascade (ResultSet resultSet, List<ResultSymbolData> cascadedSymbols) {
        }

        public void ModifyResultBeforeCascadeCalculation(ResultSet resultSet, long betInCoins, List<ResultSymbolData> cascadedSymbols)
        {
        }
        
        public void addSideExperienceInitialData(ResultSet resultSet) {
        }

        public void OnAddedFreeSpins(int freeSpins) {
        }
        
        public void OnAddFlyingSackToSpinResult(ISpinResult spinResult) {
        }
        
        public void OnAddBonusToSpinResult(ISpinResult spinResult) {
        }
    }
}
