using System.Collections.Generic;
using MelriRia;
using NodeCanvas.Framework;

namespace MelriRia
{
    /// <summary>
    /// Side experience for NODE.
    /// </summary>
    public sealed class NodeSideExperience : ISideExperience
    {
        /// <summary>
        /// Per-instance copy of the configured graph; all feature state lives here, so the shared
        /// asset in the configuration is never run directly.
        /// </summary>
        SideExperienceGraph m_Graph;
        NodeConfiguration m_Config;

        public NodeSideExperience(MachineSettings machineSettings, ISymbolsGenerator symbolGenerator)
        {
            m_Config = machineSettings.data.sideExperiencesConfiguration.nodeConfiguration;
            // Cloning keeps the graph's runtime state on this instance, so two machines built from
            // the same settings do not share it.
            m_Graph = Graph.Clone<SideExperienceGraph>(m_Config.graph);
            // The settings and generator must be assigned before StartGraph so the graph can use
            // them from its first tick.
            m_Graph.machineSettings = machineSettings;
            m_Graph.symbolGenerator = symbolGenerator;
            // Started once here; Reset later clears graph state without rebuilding it.
            m_Graph.StartGraph();
        }

        #region ISideExperience implementation

        /// <summary>
        /// Does this experience wants to reward a Bonus.
        /// </summary>
        /// <returns>The reward bonus.</returns>
        /// <param name="resultSet">Result set.</param>
        public bool shouldRewardBonus(ResultSet resultSet)
        {
            // Bonus, scatter, reward, follow-up and free-spin decisions are all delegated to the
            // graph; this class holds no state of its own.
            return m_Graph.shouldRewardBonus(resultSet);
        }

        /// <summary>
        /// Return if current experience needs to register it's average bet.
        /// </summary>
        public bool shoudUseAverageBetNextSpin()
        {
            // Average bet is never registered, so getAverageBetForNextSpin's 0 is never meant to
            // be used.
            return false;
        }

        /// <summary>
        /// Get desired average bet.
        /// </summary>
        public long getAverageBetForNextSpin()
        {
            return 0;
        }

        /// <summary>
        /// Implements it if your side experience has more tha one machine.
        /// </summary>
        /// <returns>The composite active machines.</returns>
        /// <param name="activeMachinesIDs">Active machines I.ds.</param>
        public void setCompositeActiveMachines(int[] activeMachinesIDs)
        {
        }

        /// <summary>
        /// Return if this experience can be restarted. If not a new experience will be generated.
        /// </summary>
        /// <returns><c>true</c>, if side experience can be completed, <c>false</c> otherwise.</returns>
        public bool canCompleteExperience()
        {
            // Completion is decided by the graph; cascades never complete this experience.
            return m_Graph.canCompleteExperience();
        }

        public bool canCompleteExperienceInCascade()
        {
            return false;
        }

        /// <summary>
        /// Reward of the experience.
        /// </summary>
        public long getReward() { return m_Graph.getReward(); }

        /// <summary>
        /// Set changes to the odds data.
        /// </summary>
        /// <param name="oddsData">Odds data.</param>
        /// <param name="inFreeSpins">If set to <c>true</c> in free spins.</param>
        public void ModifyOddsData(List<OddsData> oddsData, bool inFreeSpins = false)
        {
        }

        /// <summary>
        /// Set changes to the odds data.
        /// </summary>
        /// <param name="oddsData">Odds data.</param>
        public void SetOddsData(List<OddsData> oddsData)
        {
        }

        /// <summary>
        /// Resets the data you need to reset for this experience.
        /// </summary>
        public void Reset()
        {
            // Clears graph state in place; the graph is not cloned again, so nodes that keep state
            // must reset it themselves.
            m_Graph.Reset();
        }

        /// <summary>
        /// Raises the before result set odds generation.
        /// </summary>
        public void OnBeforeResultSetOddsGeneration()
        {
        }


        /// <summary>
        /// Makes change on result set before calculation, but after generation.
        /// </summary>
        /// <param name="resultSet">Result set.</param>
        /// <param name="spinCount">Number of spins till return.</param>
        /// <param name="stickyWilds">Is result featuring sticky wilds.</param>
        /// <param name="inFreeSpins">Is is free spins result.</param>
        /// <param name="betInCoins">Bet in coins.</param>
        /// <param name="currentFreeSpins">How many free spins out of this number is this result.</param>
        public void ModifyResultSetBeforeCalculation(ResultSet resultSet, long spinCount, bool stickyWilds, bool inFreeSpins, long betInCoins, int currentFreeSpins)
        {
            // Runs after symbol generation and before wins are calculated, so symbols changed by
            // the graph are the ones that get paid.
            this.m_Graph.ModifyResultSetBeforeCalculation(resultSet, spinCount, stickyWilds, inFreeSpins, betInCoins, currentFreeSpins);
        }

        public void ModifyWinningSymbolsCombinationWinsAfterCalculation(List<WinningSymbolsCombination> lineWins,
            List<WinningSymbolsCombination> specialWins)
        {
        }

        /// <summary>
        /// Makes change on result set after calculation.
        /// </summary>
        /// <param name="resultSet">Result set.</param>
        /// <param name="spentTotalBet">Free spins win are not counting towards the total bet.</param>
        public void ModifyResultSetAfterCalculation(ResultSet resultSet, 
                                                    long spentTotalBet,
                                                    bool stickyWilds, 
                                                    long winAmount, 
                                                    long totalBet, 
                                                    long totalBetWithFeatureTax)
        {
            // Passed through unchanged; spentTotalBet excludes free spins, while totalBet and
            // totalBetWithFeatureTax are passed separately for the graph to choose from.
            this.m_Graph.ModifyResultSetAfterCalculation(resultSet, 
                                                         spentTotalBet, 
                                                         stickyWilds, 
                                                         winAmount, 
                                                         totalBet, 
                                                         totalBetWithFeatureTax);
        }

        /// <summary>
        /// Whether we need to recalculate big wins.
        /// </summary>
        /// <returns><c>true</c>, if recalculate big wins was shoulded, <c>false</c> otherwise.</returns>
        /// <param name="resultSet">Result set.</param>
        public bool ShouldRecalculateBigWinsAfterCalculation(ResultSet resultSet)
        {
            // True when the graph has changed wins after calculation, so big-win tiers need to be
            // computed again.
            return this.m_Graph.ShouldRecalculateBigWinsAfterCalculation(resultSet);
        }

        /// <summary>
        /// Whether we need a Follow Up spin.
        /// </summary>
        public bool hasFollowUpSpin()
        {
            return this.m_Graph.hasFollowUpSpin();
        }

        /// <summary>
        /// Makes change on result set after cascade.
        /// </summary>
        /// <param name="resultSet">Result set.</param>
        /// <param name="cascadedSymbols">Cascade symbols.</param>
        public void ModifyResultSetAfterCascade(ResultSet resultSet, List<ResultSymbolData> cascadedSymbols)
        {
        }

        /// <summary>
        /// Modifies the result before cascade calculation.
        /// </summary>
        /// <param name="resultSet">Result set.</param>
        /// <param name="betInCoins">Bet in coins.</param>
        /// <param name="cascadedSymbols">Cascaded symbols.</param>
        public void ModifyResultBeforeCascadeCalculation(ResultSet resultSet, long betInCoins, List<ResultSymbolData> cascadedSymbols)
        {
        }

        /// <summary>
        /// Whether WE need to override normal scatter pay-out
        /// </summary>
        /// <returns>The reward scatter.</returns>
        /// <param name="resultSet">Result set.</param>
        public bool shouldRewardScatter(ResultSet resultSet)
        {
            return this.m_Graph.shouldRewardScatter(resultSet);
        }

        /// <summary>
        /// Adds the side experience initial data.
        /// </summary>
        public void addSideExperienceInitialData(ResultSet resultSet)
        {
        }

        /// <summary>
        /// Called when the user has won free spins.
        /// </summary>
        /// <param name="freeSpins">Number of free spins awarded</param>
        public void OnAddedFreeSpins(int freeSpins)
        {
        }

        /// <summary>
        /// Additional handling for flying sack animation spin at end.
        /// </summary>
        /// <param name="spinresult">Current spin result.</param>
        public void OnAddFlyingSackToSpinResult(ISpinResult spinresult)
        {
        }


        /// <summary>
        /// Additional handling for bones to next bonus reels.
        /// </summary>
        /// <param name="spinresult">Current spin result.</param>
        public void OnAddBonusToSpinResult(ISpinResult spinresult)
        {
        }

        /// <summary>
        /// Called when our spin finishes.
        /// </summary>
        /// <param name="spinResult">Spin result.</param>
        public void onSpinEnded(ISpinResult spinResult)
        {
        }

        /// <summary>
        /// Get Additional Free Spins if the experience was completed successfully.
        /// </summary>
        /// <returns>Additionals the free spins.</returns>
        public int GetAdditionalFreeSpins()
        {
            return this.m_Graph.GetAdditionalFreeSpins();
        }

        /// <summary>
        /// Called on exiting the machine.
        /// </summary>
        public void onMachineExit()
        {
        }

        /// <summary>
        /// Application pause.
        /// </summary>
        public void onApplicationPause(bool isApplicationPaused)
        {
        }

		/// <summary>
		/// Called when we are ending gamble.
		/// </summary>
		/// <param name="gambleWin">Gamble win.</param>
		/// <param name="gambleBet">Gamble bet.</param>
		public void onGambleEnd(long gambleWin, long gambleBet){
		}

        /// <summary>
        /// Should we change the next bet?
        /// </summary>
        public bool shouldChangeBet(long bet, FOLLOW_UP_SPIN_TYPE followUpSpinType)
        {
            // The bet is never changed, so getNewBet's 0 is never applied.
            return false;
        }

        /// <summary>
        /// The new bet the next spin should be.
        /// </summary>
        public long getNewBet(long bet)
        {
            return 0;
        }

        // debug functions

        public ISideExperienceOdds getSideExperinceOddsParser()
        {
            // The graph itself serves as the odds parser, so parsed odds go straight into the
            // running graph.
            return this.m_Graph;
        }

        #endregion
    }
}
