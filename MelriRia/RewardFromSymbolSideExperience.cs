/*
 * Counts the visible symbols whose item identifier matches the configured one after each spin is
 * calculated. When the count reaches the configured minimum, it tags each counted symbol and draws
 * a weighted random reward. The reward becomes either a coin win (per-line bet times Value) or a
 * number of free spins. The outcome stays in m_WinAmount and m_FreeSpins until the next
 * ModifyResultSetAfterCalculation clears them, and canCompleteExperience, getReward,
 * shouldRewardScatter and GetAdditionalFreeSpins read those fields. All remaining interface hooks
 * are empty or return fixed values.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using SimpleJSON;


namespace MelriRia
{
	public class RewardFromSymbolSideExperience : ISideExperience
	{
		/// <summary>
		/// One weighted entry of the reward table. Weight exposes weight to
		/// Tools.getRandomProperty, and index records the entry's position in the configured array.
		/// </summary>
		[Serializable]
		public class RewardProperty : IWeightedProperty
		{
			public int weight;
			public RewardFromSymbolSideExperience.RewardType type;
			public int Value;
            [HideInInspector]
            public int index;

			public int Weight
			{
				get
				{
					return weight;
				}
			}
		}

		/// <summary>
		/// For BET_MULTIPLIER, Value multiplies the per-line bet. For FREE_SPINS, Value is the
		/// number of spins granted.
		/// </summary>
		public enum RewardType
		{
			BET_MULTIPLIER = 0,
			FREE_SPINS
		}

		private long m_WinAmount = 0;
		private int m_FreeSpins = 0;

		private string m_SymbolItemIdenrifier;
		private string m_SymboIdenrifier;
		private int m_SymbolCount;
		private int m_MinimumSymbolAppearance;
		private RewardFromSymbolSideExperienceConfiguration m_Configurations;
		private List<ResultSymbolData> symbolsList;
		/// <summary>
		/// Divides the total bet, so it must not be zero. The constructor overwrites the default of
		/// 1.
		/// </summary>
		private int m_numberOfLines = 1;

		public RewardFromSymbolSideExperience (RewardFromSymbolSideExperienceConfiguration configurations, int numberOfLines)
		{
			m_Configurations = configurations;
			m_SymbolItemIdenrifier = configurations.symbolToCollectItemIdentifier;
			m_MinimumSymbolAppearance = configurations.minimumSymbolAppearance;
			symbolsList = new List<ResultSymbolData>();
			m_numberOfLines = numberOfLines;

			// Writes index into the configuration's own reward objects, so the same instances are
			// later passed on in the result data.
			for (int i = 0; i < configurations.rewards.Length; ++i) {
				configurations.rewards [i].index = i;
			}
		}

		#region ISideExperience implementation
		public bool shouldRewardBonus (ResultSet resultSet)
		{
			return false;
		}
		public void onMachineExit ()
		{
		}
		public void onApplicationPause (bool isApplicationPaused)
		{
		}

		public void ModifyResultBeforeCascadeCalculation (ResultSet resultSet, long betInCoins, List<ResultSymbolData> cascadedSymbols)
		{
		}
		public void setCompositeActiveMachines(int[] activeMachinesIDs) {}
		public bool shoudUseAverageBetNextSpin() { return false; }
		public long getAverageBetForNextSpin() { return 0; }
		public bool canCompleteExperience ()
		{
			// True only after a spin that drew a reward with a positive Value.
			return m_FreeSpins > 0 || m_WinAmount > 0;
		}

		public bool canCompleteExperienceInCascade()
		{
			return m_FreeSpins > 0 || m_WinAmount > 0;
		}

		public long getReward ()
		{
			return m_WinAmount;
		}

        public void ModifyOddsData(List<OddsData> oddsData, bool inFreeSpins = false)
		{

		}
		public void SetOddsData (List<OddsData> oddsData)
		{
		}

		public void Reset ()
		{
		}

		public void OnBeforeResultSetOddsGeneration ()
		{
		}
		public void ModifyResultSetBeforeCalculation (ResultSet resultSet, long spinCount, bool stickyWilds, bool inFreeSpins, long betInCoins, int currentFreeSpins)
		{
			
		}

		public void ModifyWinningSymbolsCombinationWinsAfterCalculation (List<WinningSymbolsCombination> lineWins, List<WinningSymbolsCombination> specialWins)
		{
		}

		public void ModifyResultSetAfterCalculation (ResultSet resultSet, long spentTotalBet, bool stickyWilds, long winAmount, long totalBet, long totalBetWithFeatureTax)
		{
			// Per-spin state is cleared first, so a spin that misses the threshold reports no win
			// and no free spins rather than the previous spin's values.
			m_SymbolCount = 0;
			symbolsList.Clear();
			m_WinAmount = 0;
			m_FreeSpins = 0;
			List<ResultSymbolData> allSymbols = resultSet.actualSymbolsArray.getResultSymbolsListWithinDimensions ();
			// Integer division drops the remainder. A total bet of 250 over 25 lines gives 10, and
			// over 26 lines gives 9.
			long bet = totalBet / m_numberOfLines;
	
			foreach (ResultSymbolData symbol in allSymbols) {
				if (symbol.itemIdentifier == m_SymbolItemIdenrifier) {
					// count symbols, later add to result set
					m_SymbolCount++; 
					symbolsList.Add (symbol);
				}
			}
			
			// With a minimum of 0 this passes on every spin, even when no symbol matched.
			if (m_SymbolCount >= m_MinimumSymbolAppearance) {
				foreach(ResultSymbolData symbol in symbolsList) {
					symbol.AddSideExperienceData (new RewardFromSymbolSideExperienceSymbolData ());
				}
				
				// Exactly one entry is drawn, using each entry's Weight.
				RewardProperty reward = Tools.getRandomProperty<RewardProperty> (m_Configurations.rewards);
				
				switch (reward.type) {
				case RewardType.BET_MULTIPLIER:
					// With a per-line bet of 10 and Value 5, the win is 50.
					m_WinAmount = bet * reward.Value;
					break;
				case RewardType.FREE_SPINS:
					m_FreeSpins = reward.Value;
					break;
				}
				
				// The per-line bet is narrowed to int for the result data.
				resultSet.AddSideExperienceResultData (new RewardFromSymbolSideExperienceResultData (reward, m_Configurations.rewards, m_WinAmount, (int)bet));
			}
		}

		public bool ShouldRecalculateBigWinsAfterCalculation (ResultSet resultSet)
		{
			return false;
		}

		public bool hasFollowUpSpin ()
		{
			return false;
		}

		public void ModifyResultSetAfterCascade (ResultSet resultSet, List<ResultSymbolData> cascadedSymbols)
		{
			
		}

		public bool shouldRewardScatter (ResultSet resultSet)
		{
			// Free spins from this feature are reported as a scatter reward.
			return m_FreeSpins > 0;
		}

		public void addSideExperienceInitialData (ResultSet resultSet)
		{

		}
		
		public void OnAddedFreeSpins(int freeSpins){}
		
		public void OnAddFlyingSackToSpinResult (ISpinResult spinresult){}
		
		public void OnAddBonusToSpinResult (ISpinResult spinresult){}

        public void onSpinEnded(ISpinResult spinResult) { }

		public int GetAdditionalFreeSpins ()
		{
			return m_FreeSpins;
		}
		
		public void onGambleEnd(long gambleWin, long gambleBet){}
		
		public ISideExperienceOdds getSideExperinceOddsParser() {return null;}

		public bool shouldChangeBet(long bet, FOLLOW_UP_SPIN_TYPE followUpSpinType) { return false; }

		public long getNewBet(long bet) { return 0; }
		#endregion
	}
}
