/*
 * Grants extra free spins when enough of the configured target symbols land in one spin's result.
 * The constructor copies the threshold, reward size, target list and free-spins limit from the
 * machine configuration. ModifyResultSetBeforeCalculation records whether the spin is a free spin,
 * and ModifyResultSetAfterCalculation then counts target symbols and raises the reward flag. The
 * flag is reported through shouldRewardScatter and canCompleteExperience and stays set until Reset
 * clears it, while GetAdditionalFreeSpins supplies the configured count.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace MelriRia
{
	public class SymbolsRewardFreeSpinsSideExperience : ISideExperience {
		private List<string> targetSymbols;
		private int targetCount;
		private int rewardFreespins;
		private bool rewardScatter;
		/// <summary>
		/// Written by ModifyResultSetBeforeCalculation and read by ModifyResultSetAfterCalculation,
		/// so the before step must run first in each spin or the previous spin's value is used.
		/// </summary>
		private bool isInFreeSpins;
		private bool limitToFreeSpins;


		public SymbolsRewardFreeSpinsSideExperience(MachineSettings machine_settings) {
			SymbolsRewardFreeSpinsConfiguration symbolsRewardFreeSpinsConfiguration = machine_settings.data.sideExperiencesConfiguration.symbolsRewardFreeSpinsConfiguration;
			targetCount = symbolsRewardFreeSpinsConfiguration.targetAmount;
			rewardFreespins = symbolsRewardFreeSpinsConfiguration.freespinsReward;
			// The targets are copied into a new list, so later changes to the configuration's
			// collection do not reach this instance.
			targetSymbols = new List<string>(symbolsRewardFreeSpinsConfiguration.targetSymbols);
			limitToFreeSpins = symbolsRewardFreeSpinsConfiguration.limitToFreeSpins;
		}

		public bool shouldRewardBonus(ResultSet resultSet) {
			return false;
		}

		public void OnBeforeResultSetOddsGeneration() {

		}


		public void onMachineExit() {

		}

		public bool canCompleteExperience() {
			return rewardScatter;
		}

		public void onApplicationPause (bool isApplicationPaused) {

		}

		public bool canCompleteExperienceInCascade() {
			return false;
		}

		public long getReward() {
			return 0;
		}

		public void setCompositeActiveMachines(int[] activeMachinesIDs) {
		}

		public void ModifyOddsData(List<OddsData> oddsData, bool inFreeSpins = false) {

		}

		public void SetOddsData(List<OddsData> oddsData) {

		}

		public bool shoudUseAverageBetNextSpin() {
			return false;
		}


		public long getAverageBetForNextSpin() {
			return 0;
		}


		public void Reset() {
			rewardScatter = false;
		}

		public void ModifyResultSetBeforeCalculation(ResultSet resultSet, long spinCount, bool stickyWilds, bool inFreeSpins, long betInCoins, int currentFreeSpins) {
			isInFreeSpins = inFreeSpins;
		}

		public void ModifyWinningSymbolsCombinationWinsAfterCalculation(List<WinningSymbolsCombination> lineWins, List<WinningSymbolsCombination> specialWins) {

		}

		public void ModifyResultSetAfterCalculation(ResultSet resultSet, long spentTotalBet, bool stickyWilds, long winAmount, long totalBet, long totalBetWithFeatureTax) {
			// When the reward is limited to free spins, base-game spins are neither counted nor
			// rewarded.
			if (limitToFreeSpins && !isInFreeSpins)
				return;

			// Each matching cell counts once, and listing a symbol twice in the targets does not
			// double it; with targets A and B and a threshold of 3, a grid holding two A and one B
			// reaches 3 and triggers the reward.
			int count = 0;
			foreach(ResultSymbolData actualSymbolData in resultSet.actualSymbolsArray.getResultSymbolsList()) {
				if (targetSymbols.Contains(actualSymbolData.itemIdentifier))
					count++;
			}

			// A threshold of zero or less triggers on every counted spin. rewardScatter is only
			// ever set true here, so a later spin that misses the threshold does not clear it;
			// only Reset does.
			if (count >= targetCount) {
				rewardScatter = true;
				resultSet.AddSideExperienceResultData(new SymbolsRewardFreeSpinsData(true));
			}

		}

		public bool ShouldRecalculateBigWinsAfterCalculation(ResultSet resultSet) {
			return false;
		}

		public bool hasFollowUpSpin() {
			return false;
		}

		public void ModifyResultSetAfterCascade(ResultSet resultSet, List<ResultSymbolData> cascadedSymbols) {

		}

		public bool shouldRewardScatter(ResultSet resultSet) {
			return rewardScatter;
		}

		public void addSideExperienceInitialData(ResultSet resultSet) {

		}



		public void OnAddedFreeSpins(int freeSpins) {
		}

		public void OnAddFlyingSackToSpinResult(ISpinResult spinresult) {

		}


		public void OnAddBonusToSpinResult(ISpinResult spinresult) {

		}

		public void onSpinEnded(ISpinResult spinResult) {

		}

		public int GetAdditionalFreeSpins () {
			// Returns the configured count regardless of rewardScatter.
			return rewardFreespins;
		}

		public void onGambleEnd(long gambleWin, long gambleBet) {

		}

		public ISideExperienceOdds getSideExperinceOddsParser() {
			return null;
		}

		public void ModifyResultBeforeCascadeCalculation(ResultSet resultSet, long betInCoins, List<ResultSymbolData> cascadedSymbols) {

		}

		public bool shouldChangeBet(long bet, FOLLOW_UP_SPIN_TYPE followUpSpinType) {
			return false;
		}

		public long getNewBet(long bet) {
			return 0;
		}


	}
}
