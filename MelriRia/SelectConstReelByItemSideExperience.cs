/*
 * Drives a free-spin item collection mechanic on the logic side. Before each result is scored,
 * ModifyResultSetBeforeCalculation runs a throwaway calculation only to learn whether a scatter
 * landed. During free spins, ModifyReel then counts collectible items on the reels and marks them,
 * and once the count crosses a new threshold it turns matching symbols into wilds; outside free
 * spins the count goes back to zero. ModifyOddsData, during free spins, points the constant-reel
 * generator at the reel tag of the highest threshold reached so far. itemCount and
 * justChangedThreshold are the shared state, and both dictionaries, keyed by threshold, are built
 * from the odds in the constructor.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{

	/// <summary>
	/// Select const reel by item side experience.
	/// This side experience changes reels based on a collected item count.
	/// </summary>
	public class SelectConstReelByItemSideExperience : ISideExperience
	{
		#region CONSTANTS

		/// <summary>
		/// Fixed bet, lines and jackpot values fed to the throwaway calculation in
		/// ModifyResultSetBeforeCalculation; of its result only hasScatter is read.
		/// </summary>
		private const int LINES_FOR_DUMMY_RESULT_CALC = 25;
		private const int JACKPOT_FOR_DUMMY_RESULT_CALC = 1;
		private const int BET_FOR_DUMMY_RESULT_CALC = 1;

		#endregion
	
		#region VARIABLES

		/// <summary>
		/// The calculator.
		/// </summary>
		SpinResultsCalcualtor calculator;

		/// <summary>
		/// The machine settings.
		/// </summary>
		MachineSettings machineSettings;
		
		/// <summary>
		/// The odds.
		/// </summary>
		SelectConstReelByItemSideExperienceOdds odds;
		
		/// <summary>
		/// The symbols generator.
		/// </summary>
		SymbolsGeneratorConstReel m_symbolsGenerator;

		/// <summary>
		/// The item count. This is a mutable variable for this instance.
		/// </summary>
		private int itemCount;
		
		
		/// <summary>
		/// The just changed threshold.
		/// </summary>
		private bool justChangedThreshold;

		/// <summary>
		/// The reel tags dictionary.
		/// </summary>
		private Dictionary<int, string> reelTagsDictionary;
		
		/// <summary>
		/// The symbols to wild dictionary.
		/// </summary>
		private Dictionary<int, String> symbolsToWildDictionary;
		
		/// <summary>
		/// The m_current symbols generator const reel.
		/// </summary>
		private SymbolsGeneratorConstReel m_currentSymbolsGeneratorConstReel;
		#endregion

		#region CONSTRUCTOR

		public SelectConstReelByItemSideExperience (SpinResultsCalcualtor resultCalculator, MachineSettings machineSettings, ISymbolsGenerator symbolsGenerator)
		{

			this.calculator = resultCalculator;
            this.machineSettings = machineSettings;
            // The generator passed in must be a SymbolsGeneratorConstReel, otherwise this cast
            // throws InvalidCastException.
            m_symbolsGenerator = (SymbolsGeneratorConstReel)symbolsGenerator;
            this.odds = new SelectConstReelByItemSideExperienceOdds (this.machineSettings);
           
			reelTagsDictionary = new Dictionary<int, string> ();
			symbolsToWildDictionary = new Dictionary<int, string>();
			

			// Pairs each threshold with the reel tag and the end-of-free-spin wild name at the
			// same index, skipping thresholds beyond the reel tag array. Example: thresholds {5,
			// 10} and tags {"A", "B"} give reelTagsDictionary {5:"A", 10:"B"}. A repeated
			// threshold makes Dictionary.Add throw, and ItemsToAnimateEndOfFreeSpinNames must be
			// at least as long as the pairs used.
			for (int i = 0; i < odds.thresholdsToChangeReelTag.Length; i++) {
				
				if (odds.reelTags.Length > i) {
					reelTagsDictionary.Add (odds.thresholdsToChangeReelTag [i], odds.reelTags [i]);
					symbolsToWildDictionary.Add (odds.thresholdsToChangeReelTag [i], odds.ItemsToAnimateEndOfFreeSpinNames[i]);
				}
			}

		}
		#endregion

		#region IMPLEMENT ISIDEEXPERIENCE
		public bool shouldRewardBonus (ResultSet resultSet)
		{
			return false;
		}

		public void OnBeforeResultSetOddsGeneration ()
		{
			
		}
		public void setCompositeActiveMachines (int[] activeMachinesIDs)
		{
			
		}
		public void onMachineExit ()
		{
			
		}
		public void onApplicationPause (bool isApplicationPaused)
		{

		}
		public bool shoudUseAverageBetNextSpin ()
		{
			return false;
		}
		public long getAverageBetForNextSpin ()
		{
			return 0;
		}
		public bool ShouldRecalculateBigWinsAfterCalculation (ResultSet resultSet)
		{
			return false;
		}
		public void ModifyWinningSymbolsCombinationWinsAfterCalculation (List<WinningSymbolsCombination> lineWins, List<WinningSymbolsCombination> specialWins)
		{
			
		}
		public int GetAdditionalFreeSpins ()
		{
			return 0;
		}
		public void onGambleEnd (long gambleWin, long gambleBet)
		{
			
		}

		public bool canCompleteExperience ()
		{
			return true;
		}

		public void onSpinEnded (ISpinResult spinResult)
		{

		}

		public bool canCompleteExperienceInCascade ()
		{
			return true;
		}

		public long getReward ()
		{
			return 0;
		}

		public bool shouldRewardScatter (ResultSet resultSet)
		{
			return false;
		}
		/// <summary>
		/// Switches reels only during free spins and before results are generated, so each free
		/// spin draws from the reel set of the highest threshold reached by the count from earlier
		/// spins.
		/// </summary>
		public void ModifyOddsData (List<OddsData> oddsData , bool inFreeSpin = false)
		{
			if (inFreeSpin) {
				setReelByItemCount ();
			}
		}
		public void SetOddsData (List<OddsData> oddsData)
		{
			
		}
		public void Reset ()
		{

		}
		public bool hasFollowUpSpin ()
		{
			return false;
		}
		public void ModifyResultSetBeforeCalculation (ResultSet resultSet, long spinCount, bool stickyWilds, bool inFreeSpins, long betInCoins, int currentFreeSpins)
		{
			// This calculation runs before ModifyReel, so scatter detection sees the symbols as
			// generated, before any wild conversion.
			SpinResult spinResult = calculator.calculate (resultSet, BET_FOR_DUMMY_RESULT_CALC, LINES_FOR_DUMMY_RESULT_CALC, 0.0f, machineSettings.data.winThresholdConfiguration,
				new Jackpot(JACKPOT_FOR_DUMMY_RESULT_CALC, JACKPOT_FOR_DUMMY_RESULT_CALC, 1), resultSet.SackWin);

			
			// A scatter adds result data with its flag set to true; the director reads it after
			// scatter display.
			if (spinResult.hasScatter) {
				resultSet.AddSideExperienceResultData (new SelectConstReelByItemSideExperienceResultData(true));
				
			}
			// Only free spins collect; any other spin clears itemCount, so collection starts over
			// with each free-spin session.
			if (inFreeSpins) {
				ModifyReel (resultSet);
			} else {
				itemCount = 0;
			}
		}
		public void ModifyResultSetAfterCalculation (ResultSet resultSet, long spentTotalBet, bool stickyWilds, long winAmount, long totalBet, long totalBetWithFeatureTax)
		{

		}
		
		
		/// <summary>
		/// Modifies the reel.
		/// </summary>
		/// <param name="resultSet">Result set.</param>
		private void ModifyReel (ResultSet resultSet)
		{
			// Both loops below start at reel index 1, so reel 0 is never collected from or
			// converted.
			ResultSymbolData[][] actualSymbols = resultSet.actualSymbolsArray.getResultSymbolsWithinDimensions ();

			//This cycle modifies the icons to collect.
			for (int reelsCount = 1; reelsCount < actualSymbols.Length; reelsCount++) {
				for (int symbolsCount = 0; symbolsCount < actualSymbols [reelsCount].Length; symbolsCount++) {

					ResultSymbolData resultSymbolData = actualSymbols [reelsCount] [symbolsCount];

					// A symbol counts once for each entry it matches. Comparing the highest
					// reached threshold before and after the increment flags the spin in which the
					// count first passes a threshold; with thresholds {5, 10}, itemCount going
					// from 4 to 5 changes the result from 0 to 5.
					foreach (string itemToCollectName in odds.itemsToCollectNames) {
						if (resultSymbolData.itemIdentifier == itemToCollectName) {
							int thresholdReachedIndexBefore = lastItemThresholdReached ();
							itemCount++;
							int thresholdReachedIndexAfter = lastItemThresholdReached ();

							if (thresholdReachedIndexBefore != thresholdReachedIndexAfter) {
								justChangedThreshold = true;
							}
							// Attaches marker data that the director later gathers into a win for
							// the display.
							resultSymbolData.AddSideExperienceData (new SelectConstReelByItemSideExperienceSymbolData (actualSymbols [reelsCount] [symbolsCount], true, true));
						}
					}
				}
			}

			//This cycle modifies the icon that will transform into wilds at the end of the free spin
			for (int reelsCount = 1; reelsCount < actualSymbols.Length; reelsCount++) {
				for (int symbolsCount = 0; symbolsCount < actualSymbols [reelsCount].Length; symbolsCount++) {
					ResultSymbolData resultSymbolData = actualSymbols [reelsCount] [symbolsCount];
					foreach (string itemToAnimateName in odds.ItemsToAnimateEndOfFreeSpinNames) {

						// Conversion happens only in a spin that crossed a threshold. A symbol
						// becomes a wild when its identifier plus "_WILD" is one of the
						// end-of-free-spin names and that name's threshold is reached; with count
						// 7 and {5:"X_WILD", 10:"Y_WILD"}, X converts but Y does not.
						if (justChangedThreshold) {
							
							string itemIdentifierAsWild = resultSymbolData.itemIdentifier+"_WILD";
							bool identifierIsWild = itemIdentifierAsWild == itemToAnimateName;
							bool isThereAThresholdForThisWild = isItemInThreshold (itemIdentifierAsWild);
							
							if (identifierIsWild) {
								if (isThereAThresholdForThisWild) {
									resultSymbolData.itemIdentifier = itemIdentifierAsWild;
									resultSymbolData.symbolIdentifier = (int)OddsData.SYMBOLS.WILD;
								}
							}
						}
						
						// Any symbol whose identifier now equals an end-of-free-spin name,
						// including one just converted, gets display data for the wild animation.
						if (resultSymbolData.itemIdentifier == itemToAnimateName) {
							resultSymbolData.AddSideExperienceData (new SelectConstReelByItemSideExperienceSymbolData (resultSymbolData, false, true));
						}
					}
				}
			}
			// Cleared so the flag covers only the spin that set it.
			justChangedThreshold = false;
		}

		
		/// <summary>
		/// Determines whether the specified itemIdentifier is in threshold.
		/// </summary>
		/// <returns><c>true</c> if the specified itemIdentifier is in threshold; otherwise, <c>false</c>.</returns>
		/// <param name="itemIdentifier">Item identifier.</param>
		private bool isItemInThreshold(string itemIdentifier){
			// Finds the threshold key whose wild name equals itemIdentifier and the highest key
			// not above itemCount, then reports whether the first is within the second. With no
			// matching name the key stays 999999, so the result is false unless the reached
			// threshold is that large. Example: {5:"A_WILD", 10:"B_WILD"} with itemCount 7 gives
			// lastIndex 5, so "A_WILD" yields true and "B_WILD" false.
			int lastIndex = 0;
			int wildThresholdIndex = 999999;

			foreach (KeyValuePair<int, string> entry in symbolsToWildDictionary) {

				if (entry.Value == itemIdentifier) {
					wildThresholdIndex = entry.Key;
				}

				bool collectedEnough = itemCount >= entry.Key;
				bool isThisThresholdItemHigherThanPrevious = entry.Key > lastIndex;

				if (collectedEnough) {
					if (isThisThresholdItemHigherThanPrevious) {
						lastIndex = entry.Key;
					}
				}
			}
			return wildThresholdIndex <= lastIndex;
		}
		
		/// <summary>
		/// Lasts the item threshold reached.
		/// </summary>
		/// <returns>The item threshold reached.</returns>
		private int lastItemThresholdReached ()
		{
			// Returns the largest threshold not above itemCount, or 0 when none is reached; the
			// maximum is taken, so dictionary order does not matter. Example: {5, 10, 15} with
			// itemCount 12 gives 10.
			int lastIndex = 0;
			foreach (KeyValuePair<int, string> entry in reelTagsDictionary) {
				bool collectedEnough = itemCount >= entry.Key;
				bool isThisThresholdItemHigherThanPrevious = entry.Key > lastIndex;

				if (collectedEnough) {
					if (isThisThresholdItemHigherThanPrevious) {
						lastIndex = entry.Key;
					}
				}
			}
			return lastIndex;
		}
		
		/// <summary>
		/// Sets the reel by item count.
		/// </summary>
		private void setReelByItemCount ()
		{
			// A result of 0 means no threshold has been reached yet, so the generator keeps its
			// current reel definitions.
			int lastThresholdReached = lastItemThresholdReached ();
			if (lastThresholdReached != 0) {
				string lastReelTag = reelTagsDictionary [lastThresholdReached];
				m_symbolsGenerator.SetConstantReelsDefinitionsByTag (lastReelTag);
			}
		}

		public void ModifyResultSetAfterCascade (ResultSet resultSet, List<ResultSymbolData> cascadedSymbols)
		{

		}

		public void addSideExperienceInitialData (ResultSet resultSet)
		{
			
		}

		public ISideExperienceOdds getSideExperinceOddsParser ()
		{
			return null;
		}

		public void OnAddedFreeSpins (int freeSpins)
		{

		}

		public void OnAddFlyingSackToSpinResult (ISpinResult spinResult)
		{

		}

		public void OnAddBonusToSpinResult (ISpinResult spinResult)
		{

		}

		public void ModifyResultBeforeCascadeCalculation (ResultSet resultSet, long betInCoins, List<ResultSymbolData> cascadedSymbols)
		{

		}
		public bool shouldChangeBet (long bet, FOLLOW_UP_SPIN_TYPE followUpSpinType)
		{
			return false;
		
		}

		public long getNewBet (long bet)
		{
			return 0;
		}
		#endregion


	}





}
