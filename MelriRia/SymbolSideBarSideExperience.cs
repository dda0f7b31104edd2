/*
 * Tracks a per-machine collection bar: after each spin result or cascade it counts visible symbols
 * that match the current target symbol, or a full set of configured symbols in combination mode,
 * and adds a reward to the bar. The reward comes from the last non-zero bet. Progress, reward and
 * bet counters are written to player preferences under keys that include the machine tag. Reset
 * reads them back, and the constructor calls Reset, so a bar survives restarts.
 * ModifyResultSetBeforeCalculation stores the free-spin flag that the after-calculation and
 * cascade paths read. When the count reaches the goal, the next target is chosen and stored, and
 * an analytics event is sent. getReward zeroes the stored values, and Reset must run afterwards to
 * reload the in-memory counters from them.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace MelriRia
{
	public class SymbolSideBarSideExperience : ISideExperience
	{    
		/// <summary>
		/// Each of these keys is stored with the machine tag appended, so every machine keeps its
		/// own goal, progress, reward and counters.
		/// </summary>
		public static readonly string CURRENT_GOAL = "current_goal";
        public static readonly string NUMBER_OF_CURRENTLY_COLLECTED_SYMBOLS_STRING = "number_of_currently_collected_symbols";
		public static readonly string CURRENT_REWARD_STRING = "current_reward";
		public static readonly string CURRENT_SYMBOL_TO_COLLECT = "current_symbol_to_collect";
		public static readonly string CURRENT_NUMBER_OF_SPINS = "current_number_of_spins";
		public static readonly string CURRENT_TOTAL_BETS = "current_total_bets";
		public static readonly string CURRENT_BETS_REWARD = "current_bets_reward";			
		/// <summary>
		/// Kept between 0 and the current goal; it is clamped after every resolve and again in
		/// Reset.
		/// </summary>
		int numberOfSymbolsCurrentlyCollected;
		/// <summary>
		/// Added to per collected symbol in the plain modes; in the average-bet combination mode it
		/// is recomputed on each call instead.
		/// </summary>
		long currentReward;
		string symbolToCollect;	
		bool m_ShouldCollectCombination;
		bool m_IsInFreeSpins;		
		long m_CurrentTotalBets;
		long m_CurrentNumberOfSpins;
		long m_CurrentBetsReward;
		/// <summary>
		/// Running sum of the bets from non-free spins, loaded in the constructor and sent with the
		/// completion analytics event.
		/// </summary>
		long m_TotalBetsSum;
		SymbolSideBarConfiguration.SymbolCombinationSideBarConfiguration m_CombinationSideBarConfig;

		SymbolSideBarSideExperienceOdds odds;			
		string machineTag;			
		List<string> possibleSymbolsToCollect;
		/// <summary>
		/// Unlike the other keys, this one is passed with the machine tag as a separate argument
		/// rather than concatenated into the key.
		/// </summary>
		const string SUM_TOTAL_BETS = "sum_coins_bets";
		int m_Multiplier;

		/// <summary>
		/// Goal for the bar; the value 100 holds only until Reset loads the stored goal or the odds
		/// goal.
		/// </summary>
		int numberOfSymbolsToCollect = 100;	
		int m_NumberOfLines = 25;
		/// <summary>
		/// A symbol's symbolIdentifier is used as an index into this list when matching, and the
		/// list is also the fallback pool for a random target when no possible symbols were passed
		/// in.
		/// </summary>
		List<string> optionalSymbolsToCollect = new List<string> { "item_01","item_02","item_03","item_04","item_05","item_06","item_07","item_08" };

		public SymbolSideBarSideExperience (string machineTag, List<string> listOfPossibleSymbolsToCollect, SymbolSideBarConfiguration symbolSideBarConfiguration, int numberOfLines)
        {    
            odds = new SymbolSideBarSideExperienceOdds(symbolSideBarConfiguration);                
            this.machineTag = machineTag;                
            possibleSymbolsToCollect = listOfPossibleSymbolsToCollect;		
			m_NumberOfLines = numberOfLines;
			m_CombinationSideBarConfig = symbolSideBarConfiguration.SymbolCombinationSideBarConfig;
			m_ShouldCollectCombination = m_CombinationSideBarConfig.ShouldCollectCombination;	
            // Reset reads odds, machineTag and possibleSymbolsToCollect, so those fields must be
            // assigned before this call.
            Reset();
			if (PlayerPreferencesWriter.HasKey(SUM_TOTAL_BETS, machineTag))
			{
				m_TotalBetsSum = PlayerPreferencesWriter.GetLong(SUM_TOTAL_BETS, machineTag);
			}
        }

		public void onMachineExit(){}
		public bool ShouldRecalculateBigWinsAfterCalculation(ResultSet resultSet)
		{
			return false;
		}
		public void onApplicationPause(bool isApplicationPaused){}		
		public int GetAdditionalFreeSpins(){return 0;}
		public void SetOddsData(List<OddsData> oddsData){}
		public void setCompositeActiveMachines(int[] activeMachinesIDs){}
		public bool shoudUseAverageBetNextSpin(){return false;}
		public long getAverageBetForNextSpin(){return 0;}
		public bool hasFollowUpSpin(){return false;}
		public void ModifyWinningSymbolsCombinationWinsAfterCalculation(List<WinningSymbolsCombination> lineWins, List<WinningSymbolsCombination> specialWins){}
		/// <summary>
		/// Last non-zero spent bet; it stays 25 until a spin with a non-zero bet arrives, and it is
		/// the base for every reward calculation.
		/// </summary>
		long previousTotalBet = 25;
		public void ModifyResultSetAfterCalculation(ResultSet resultSet, long spentTotalBet, bool stickyWilds, long winAmount, long totalBet, long totalBetWithFeatureTax)
		{	
			// A spin with a zero spent bet reuses the previous bet, so rewards still scale with a
			// real stake; a non-zero bet becomes the new previous bet.
			if (spentTotalBet == 0)
            {
                spentTotalBet = previousTotalBet;
            }
			else
			{
				previousTotalBet = spentTotalBet;
			}

			// Bets and spin counts only grow outside free spins; the flag comes from
			// ModifyResultSetBeforeCalculation for the same spin.
			if (!m_IsInFreeSpins)
			{
				// Integer division per line: a bet of 250 over 25 lines adds 10, and a bet below
				// the line count adds 0.
				m_CurrentTotalBets += spentTotalBet / m_NumberOfLines;
				m_CurrentNumberOfSpins ++;
				long totalBetToUse = totalBet;
				// The feature-tax bet replaces totalBet only when it is larger than the spent bet;
				// for example, a spent bet of 250 with a taxed bet of 300 adds 300 to the sum.
				if (totalBetWithFeatureTax > spentTotalBet)
				{
					totalBetToUse = totalBetWithFeatureTax;
				}
				m_TotalBetsSum += totalBetToUse;
				saveTotalBetSum();
			}
			
			SymbolsArray symbols = resultSet.actualSymbolsArray;
			List<ResultSymbolData> resultSymbolDataList = symbols.getResultSymbolsListWithinDimensions();
			List<ResultSymbolData> validSymbols = new List<ResultSymbolData>();
			// Combination mode rewards a full set of configured symbols; otherwise single symbols
			// matching the current target are collected.
			if (m_ShouldCollectCombination)
			{
				if (m_CombinationSideBarConfig.ShouldDisableDuringFreeSpins && m_IsInFreeSpins)
				{
					return;
				}

				validSymbols = getCombinationValidSymbolsList(resultSet.actualSymbolsArray.getResultSymbolsListWithinDimensions());
				resolveCombinationSymbolSideExperience(resultSet, validSymbols);
			}
			else
			{
				// First attempt: the symbol's numeric identifier indexes the optional list, so
				// identifier 2 matches when the target is "item_03"; out-of-range identifiers are
				// skipped.
				validSymbols = resultSymbolDataList.FindAll(symbolData => 
					(
						symbolData.symbolIdentifier < optionalSymbolsToCollect.Count && 
						optionalSymbolsToCollect[symbolData.symbolIdentifier].Equals(symbolToCollect)
					)
				);
	            
				// When nothing matched by index, symbols are matched by item identifier, ignoring
				// case.
				if (validSymbols != null && validSymbols.Count == 0)
				{
					validSymbols = resultSymbolDataList.FindAll(x => x.itemIdentifier.ToLower().Equals(symbolToCollect.ToLower()));
				}
				    
				resolveSymbolSideExperience(resultSet,	validSymbols);
			}
		}

		void saveTotalBetSum()
		{
			PlayerPreferencesWriter.SetLong(SUM_TOTAL_BETS, m_TotalBetsSum, machineTag);
		}
		public void onGambleEnd(long gambleWin, long gambleBet){}
		
		/// <summary>
		/// Same matching as after calculation, but only the cascaded symbols are checked, and no
		/// bet or spin counts are added.
		/// </summary>
		public void ModifyResultSetAfterCascade(ResultSet resultSet, List<ResultSymbolData> cascadedSymbols)
		{	
			List<ResultSymbolData> validSymbols = new List<ResultSymbolData>();
			if (m_ShouldCollectCombination)
			{
				if (m_CombinationSideBarConfig.ShouldDisableDuringFreeSpins && m_IsInFreeSpins)
				{
					return;
				}

				validSymbols = getCombinationValidSymbolsList(cascadedSymbols);
				resolveCombinationSymbolSideExperience(resultSet, validSymbols);
			}
			else
			{
				validSymbols = cascadedSymbols.FindAll(symbolData => 
					(
						symbolData.symbolIdentifier < optionalSymbolsToCollect.Count && 
						optionalSymbolsToCollect[symbolData.symbolIdentifier].Equals(symbolToCollect)
					)
				);

				if (validSymbols != null && validSymbols.Count == 0)
				{				
					validSymbols = cascadedSymbols.FindAll(x => x.itemIdentifier.ToLower().Equals(symbolToCollect.ToLower()));
				}		
				
				resolveSymbolSideExperience(resultSet,	validSymbols);
			}
		}

		/// <summary>
		/// Each valid symbol is tagged with the same per-symbol reward and adds it to the bar. For
		/// example, a modifier of 0.1 on a previous bet of 25 gives ceil(2.5) = 3 per symbol, so
		/// four symbols add 12 and move the count up by 4.
		/// </summary>
		private void resolveSymbolSideExperience(ResultSet resultSet, List<ResultSymbolData> validSymbols)
		{		
            long reward = (long)Mathf.Ceil(odds.totalBetModifier * previousTotalBet);   
			foreach (ResultSymbolData validSymbol in validSymbols)
			{                
				validSymbol.AddSideExperienceData(new SymbolSideBarSideExperienceData(reward));                
                currentReward += reward;
                numberOfSymbolsCurrentlyCollected++;
			}	

			// The count is clamped, but the reward is not, so symbols beyond the goal still add
			// their reward.
			numberOfSymbolsCurrentlyCollected = Mathf.Clamp(numberOfSymbolsCurrentlyCollected, 0, numberOfSymbolsToCollect);			
			PlayerPreferencesWriter.SetString (NUMBER_OF_CURRENTLY_COLLECTED_SYMBOLS_STRING + machineTag, "" + numberOfSymbolsCurrentlyCollected);			
			PlayerPreferencesWriter.SetString (CURRENT_REWARD_STRING + machineTag, "" + currentReward);

            string nextSymbolToCollect = symbolToCollect;

			// The bar is complete when the clamped count equals the goal.
			if (getProgress ()==1) 
			{
                // The new target is only written to storage; the symbolToCollect field keeps the
                // old target until Reset reads the stored value back.
                nextSymbolToCollect = getNewRandomSymbolToCollect(symbolToCollect);
                PlayerPreferencesWriter.SetString(CURRENT_SYMBOL_TO_COLLECT + machineTag, nextSymbolToCollect);

				AnalyticsManager.sharedManager().reportEventWithStandardParameters("BAR_COMPLETED",
					new Dictionary<string, string> {
						{ SUM_TOTAL_BETS, m_TotalBetsSum.ToString() },
						{ "cnt_spins", m_CurrentNumberOfSpins.ToString() },
						{ "cnt_symbols", numberOfSymbolsCurrentlyCollected.ToString() },
						{ "win_amount", currentReward.ToString() },
					});
			}
            // The result carries both the current and the next target, plus odds.goal as the goal
            // the next bar will use.
            resultSet.AddSideExperienceResultData(new SymbolSideBarSideExperienceResultData(new SymbolSideExperienceData(currentReward, getProgress(), numberOfSymbolsCurrentlyCollected, numberOfSymbolsToCollect, odds.goal, symbolToCollect, nextSymbolToCollect, 0)));  

		}

		public void ModifyResultSetBeforeCalculation(ResultSet resultSet, long spinCount, bool stickyWilds, bool inFreeSpins, long betInCoins, int currentFreeSpins)
		{
			// Stored for the whole spin, so the after-calculation and cascade paths of that spin
			// see the same flag.
			m_IsInFreeSpins = inFreeSpins;
		}        

		/// <summary>
		/// Ratio of the count to the goal, clamped to [0, 1]; 40 of 100 gives 0.4, and any count at
		/// or above the goal gives exactly 1.
		/// </summary>
		float getProgress()
		{
			return Mathf.Clamp (((float)numberOfSymbolsCurrentlyCollected / (float)numberOfSymbolsToCollect), 0, 1f);
		}

        public bool canCompleteExperience ()
		{
			if (getProgress () == 1) 
			{
				return true;
			}
			return false;
		}

		public bool canCompleteExperienceInCascade ()
		{
			return canCompleteExperience ();
		}
		/// <summary>
		/// Zeroes every stored counter and adopts the odds goal as the stored goal. It returns the
		/// in-memory reward, which is left unchanged, so a following Reset is what brings the
		/// fields down to the zeroed values.
		/// </summary>
		public long getReward(){

			numberOfSymbolsToCollect = odds.goal;
			PlayerPreferencesWriter.SetString (CURRENT_GOAL + machineTag, "" + numberOfSymbolsToCollect);

			PlayerPreferencesWriter.SetString (NUMBER_OF_CURRENTLY_COLLECTED_SYMBOLS_STRING + machineTag, "0");			
			PlayerPreferencesWriter.SetString (CURRENT_REWARD_STRING + machineTag, "0");	
			PlayerPreferencesWriter.SetString (CURRENT_TOTAL_BETS + machineTag, "0");	
			PlayerPreferencesWriter.SetString (CURRENT_NUMBER_OF_SPINS + machineTag, "0");	
			PlayerPreferencesWriter.SetString (CURRENT_BETS_REWARD + machineTag, "0");	
			PlayerPreferencesWriter.SetLong (SUM_TOTAL_BETS, 0, machineTag);	

			return currentReward;
		}

		/// <summary>
		/// Each value is loaded from storage; a missing key is first written with its default, so
		/// later loads find it.
		/// </summary>
		public void Reset()
        {                        
			symbolToCollect = getAndSetIfNull(CURRENT_SYMBOL_TO_COLLECT + machineTag, getNewRandomSymbolToCollect());
			// If a stored value does not parse, TryParse leaves the field at 0.
			int.TryParse (getAndSetIfNull (CURRENT_GOAL + machineTag, "" + odds.goal), out numberOfSymbolsToCollect);			
			int.TryParse(getAndSetIfNull(NUMBER_OF_CURRENTLY_COLLECTED_SYMBOLS_STRING + machineTag, "0"), out numberOfSymbolsCurrentlyCollected);
			long.TryParse(getAndSetIfNull(CURRENT_REWARD_STRING + machineTag, "0"), out currentReward);
			long.TryParse(getAndSetIfNull(CURRENT_TOTAL_BETS + machineTag, "0"), out m_CurrentTotalBets);
			long.TryParse(getAndSetIfNull(CURRENT_NUMBER_OF_SPINS + machineTag, "0"), out m_CurrentNumberOfSpins);
			long.TryParse(getAndSetIfNull(CURRENT_BETS_REWARD + machineTag, "0"), out m_CurrentBetsReward);

			// The count is clamped to the loaded goal, so a goal lowered since the last session
			// caps the restored progress.
			numberOfSymbolsCurrentlyCollected = Mathf.Clamp (numberOfSymbolsCurrentlyCollected, 0, numberOfSymbolsToCollect);
		}

        /// <summary>
        /// Picks a target at random, avoiding currentSymbol when another choice exists.
        /// Random.Range excludes its upper bound here, so every list index can be chosen.
        /// </summary>
        private string getNewRandomSymbolToCollect(string currentSymbol = "")
		{
			string symbolToCollect;
            if (possibleSymbolsToCollect.Count == 0)
			{
                symbolToCollect = optionalSymbolsToCollect[UnityEngine.Random.Range(0, optionalSymbolsToCollect.Count)];                
                // The optional list has eight distinct entries, so a different symbol always
                // exists and the loop ends once one is drawn.
                while (symbolToCollect.Equals(currentSymbol))
				{
                    symbolToCollect = optionalSymbolsToCollect[UnityEngine.Random.Range(0, optionalSymbolsToCollect.Count)];                        
                }
            }
			else
			{
                symbolToCollect = possibleSymbolsToCollect[UnityEngine.Random.Range(0, possibleSymbolsToCollect.Count)];
                // With one possible symbol the loop is skipped, and that same symbol is returned
                // even when it equals the current target.
                if (possibleSymbolsToCollect.Count > 1)
                {                        
                    while (symbolToCollect.Equals(currentSymbol))
                    {
                        symbolToCollect = possibleSymbolsToCollect[UnityEngine.Random.Range(0, possibleSymbolsToCollect.Count)];                        
                    }
                }
			}

			return symbolToCollect;
		}

		public bool shouldRewardScatter(ResultSet resultSet)
		{
			return false;
		}
		/// <summary>
		/// The key already includes the machine tag, so this lookup does not pass the tag
		/// separately.
		/// </summary>
		public string getAndSetIfNull(string key, string defaultVal)
		{
			if (PlayerPreferencesWriter.HasKey (key)) 
			{
				return PlayerPreferencesWriter.GetString(key);
			}
			PlayerPreferencesWriter.SetString (key, defaultVal);
			return defaultVal;
		}

		public void addSideExperienceInitialData(ResultSet resultSet)
		{			
			// Initial state before any spin: the current goal and target are repeated as the next
			// ones, and the multiplier is 0.
			resultSet.AddSideExperienceResultData(new SymbolSideBarSideExperienceResultData(new SymbolSideExperienceData(currentReward, getProgress(), numberOfSymbolsCurrentlyCollected, numberOfSymbolsToCollect, numberOfSymbolsToCollect, symbolToCollect, symbolToCollect, 0)));
		}

		public void ModifyOddsData (List<OddsData> oddsData, bool inFreeSpin = false)
		{}

		public ISideExperienceOdds getSideExperinceOddsParser(){
			return odds;
		}

		public void OnAddedFreeSpins (int freeSpins)
		{}

		public void OnAddFlyingSackToSpinResult (ISpinResult spinResult)
		{}

		public void OnAddBonusToSpinResult (ISpinResult spinResult)
		{}

		public void onSpinEnded(ISpinResult spinResult)
		{}

		public void OnBeforeResultSetOddsGeneration ()
		{}

		public void ModifyResultBeforeCascadeCalculation (ResultSet resultSet, long betInCoins, List<ResultSymbolData> cascadedSymbols)
		{}

		public bool shouldChangeBet (long bet, FOLLOW_UP_SPIN_TYPE followUpSpinType)
		{
			return false;
		}

		public long getNewBet (long bet)
		{
			return 0;
		}

		public bool shouldRewardBonus (ResultSet resultSet)
		{
			return false;
		}

		/// <summary>
		/// All-or-nothing: every configured symbol must appear at least once, or the result is
		/// empty. For targets A and B, a grid with two A and one B returns all three, while two A
		/// and no B returns none. An empty configuration list also returns none.
		/// </summary>
		private List<ResultSymbolData> getCombinationValidSymbolsList(List<ResultSymbolData> resultSymbolDataList)
		{
			List<ResultSymbolData> validSymbols = new List<ResultSymbolData>();
			foreach (OddsData.SYMBOLS symbol in m_CombinationSideBarConfig.SymbolsToCollect)
			{
				List<ResultSymbolData> symbolsFound = null;
				symbolsFound = resultSymbolDataList.FindAll(symbolData => 
					(
						symbolData.symbolIdentifier == (int)symbol
					)
				);

				if (symbolsFound != null && symbolsFound.Count > 0)
				{
					validSymbols.AddRange(symbolsFound);
				}
				else
				{
					validSymbols.Clear();
					break;
				}
			}

			return validSymbols;
		}

		private void resolveCombinationSymbolSideExperience(ResultSet resultSet, List<ResultSymbolData> validSymbols)
		{
			// In average-bet mode the bar advances one step per spin with a full combination, and
			// the reward is rebuilt from the bet history rather than summed per symbol.
			if (m_CombinationSideBarConfig.HasAvgBetRewardPerSpin)
			{
				// The average is rounded up: 100 over 3 spins gives 34. With zero spins counted,
				// the average is 0.
				long avgBetInCoins = m_CurrentNumberOfSpins > 0 ? (long)Math.Ceiling((double)m_CurrentTotalBets / m_CurrentNumberOfSpins) : 0;
				// This bet reward grows on every call, even when no combination was found.
				m_CurrentBetsReward += (long)Mathf.Ceil(odds.totalBetModifier * previousTotalBet);
				
				// For example, an average of 34 with a multiplier of 2 and a bet reward of 30
				// gives 34 × 2 + 30 = 98.
				currentReward = (long)((avgBetInCoins * m_CombinationSideBarConfig.AvgBetMultiplier) + m_CurrentBetsReward);
				if (validSymbols.Count > 0)
				{
					numberOfSymbolsCurrentlyCollected++;
				}

				foreach (ResultSymbolData validSymbol in validSymbols)
				{
					// Symbols are tagged with a zero reward here, because the reward lives in the
					// bar total, not on the symbols.
					validSymbol.AddSideExperienceData(new SymbolSideBarSideExperienceData(0));
				}
			}
			else
			{
				long reward = (long)Mathf.Ceil(odds.totalBetModifier * previousTotalBet);
	            foreach (ResultSymbolData validSymbol in validSymbols)
				{
					validSymbol.AddSideExperienceData(new SymbolSideBarSideExperienceData(reward));                
	                currentReward += reward;
	                numberOfSymbolsCurrentlyCollected++;
				}
			}

			// Counters are persisted after every resolve so that Reset can restore them.
			numberOfSymbolsCurrentlyCollected = Mathf.Clamp(numberOfSymbolsCurrentlyCollected, 0, numberOfSymbolsToCollect);			
			PlayerPreferencesWriter.SetString (NUMBER_OF_CURRENTLY_COLLECTED_SYMBOLS_STRING + machineTag, "" + numberOfSymbolsCurrentlyCollected);			
			PlayerPreferencesWriter.SetString (CURRENT_REWARD_STRING + machineTag, "" + currentReward);
			PlayerPreferencesWriter.SetString (CURRENT_TOTAL_BETS + machineTag, "" + m_CurrentTotalBets);	
			PlayerPreferencesWriter.SetString (CURRENT_NUMBER_OF_SPINS + machineTag, "" + m_CurrentNumberOfSpins);	
			PlayerPreferencesWriter.SetString (CURRENT_BETS_REWARD + machineTag, "" + m_CurrentBetsReward);	
            string nextSymbolToCollect = symbolToCollect;
            // The multiplier goes back to 1 on each call, so only a completed bar reports a drawn
            // multiplier.
            m_Multiplier = 1;
			long progressiveValue = 0;

			if (getProgress ()==1) 
			{
				// The reward before any multiplier is kept as the progressive value for the result
				// and the analytics event.
				progressiveValue = currentReward;
				
				nextSymbolToCollect = getNewRandomSymbolToCollect(symbolToCollect);

				if (m_CombinationSideBarConfig.shouldMultiplyWin)
				{
					// A weighted random multiplier scales the reward; for example, 500 with a
					// multiplier of 3 becomes 1500, while the progressive value stays 500.
					m_Multiplier = Tools.getRandomProperty<WeightedValue>(m_CombinationSideBarConfig.multiplierValues).value;
					currentReward *= m_Multiplier;
				}
				
				AnalyticsManager.sharedManager().reportEventWithStandardParameters("BAR_COMPLETED",
					new Dictionary<string, string> {
						{ SUM_TOTAL_BETS, m_TotalBetsSum.ToString() },
						{ "cnt_spins", m_CurrentNumberOfSpins.ToString() },
						{ "cnt_symbols", numberOfSymbolsCurrentlyCollected.ToString() },
						{ "win_amount", currentReward.ToString() },
						{ "picking_multiplier", m_Multiplier.ToString() },
						{ "progressive_value", progressiveValue.ToString() },
					});
			}
            resultSet.AddSideExperienceResultData(new SymbolSideBarSideExperienceResultData(new SymbolSideExperienceData(currentReward, getProgress(), numberOfSymbolsCurrentlyCollected, numberOfSymbolsToCollect, odds.goal, symbolToCollect, nextSymbolToCollect, m_Multiplier, progressiveValue)));  
		}
    }
}
