using System;
using System.Collections.Generic;
using UnityEngine;



namespace MelriRia
{
    /// <summary>
    /// Tracks the player's balance tier and reports tier, bet index range, and whether a tier-up
    /// may be shown whenever the balance changes.
    /// </summary>
    public class PandaBalanceTierComponent : MonoBehaviour, IBalanceTierComponent
    {
		private int currentTier;

        #region Public Methods

		public Action<int, int, int, bool> onTierChange {
			get ;
			set ;
		}

		/// <summary>
		/// Initial setup passes false so the first tier assignment never counts as a tier-up.
		/// </summary>
		public void setupTierSystem (long balance)
		{
			setTier(balance, false);
		}

		public void onplayerBalanceChange (long newBalance)
		{
			setTier(newBalance, true);
		}

		/// <summary>
		/// onTierChange fires on every call, even when the tier is unchanged; listeners must detect
		/// real changes themselves.
		/// </summary>
		private void setTier(long balance, bool shouldEnableTierUp)
		{
			currentTier = getTierForBalance(balance);
			if (onTierChange != null) {
				onTierChange(currentTier , getTierMinBetIndex(), getTierMaxBetIndex(), shouldEnableTierUp);
			}
		}
		
		/// <summary>
        /// Gets the tier for balance.
        /// </summary>
        /// <returns>The tier for balance.</returns>
        /// <param name="newBalance">New balance.</param>
        private int getTierForBalance(long newBalance)
        {
            // The first matching row wins, so overlapping ranges resolve by list order; both
            // bounds are inclusive.
            List<BalanceTierDefinitions> tierList = AppSettingsManager.Instance.BalanceTiersDefinitionsList;
            
            for (int i = 0; i < tierList.Count; i++)
            {
				if (tierList[i].minBalance <= newBalance && (newBalance <= tierList[i].maxBalance  || tierList[i].maxBalance == -1)) {
					return tierList[i].balanceTier;
				}                
            }

            // Falls back to tier 0 when no row matches, such as a balance below every minimum.
            Debug.LogError("Could not find matching tier for current Balance");
            return 0;            
        }
        
        /// <summary>
        /// Gets the tier minimum bet index.
        /// </summary>
        /// <returns>The tier minimum bet index.</returns>
        public int getTierMinBetIndex()
        {
            BalanceTierDefinitions tierDef = getTierDefinitionForCurrentTier();
            if (tierDef != null)
            {
                return tierDef.minBetIndex;
            }
            
            
            Debug.LogError("Could not find min bet index for tier");
            return 0;
                        
        }
        
        /// <summary>
        /// Gets the tier max bet index.
        /// </summary>
        /// <returns>The tier max bet index.</returns>
        public int getTierMaxBetIndex()
        {
            BalanceTierDefinitions tierDef = getTierDefinitionForCurrentTier();
            if (tierDef != null)
            {
                return tierDef.maxBetIndex;
            }
            
            
            Debug.LogError("Could not find max bet index for tier");
            return 0;            
        }
        
        /// <summary>
        /// Gets the tier minimum balance.
        /// </summary>
        /// <returns>The tier minimum balance.</returns>
        public long getTierMinBalance()
        {
            BalanceTierDefinitions tierDef = getTierDefinitionForCurrentTier();
            if (tierDef != null)
            {
                return tierDef.minBalance;
            }
            
            
            Debug.LogError("Could not find min balance for tier");
            return 0;            
        }
                
        /// <summary>
        /// Gets the tier max balance.
        /// </summary>
        /// <returns>The tier max balance.</returns>
        public long getTierMaxBalance()
        {
            BalanceTierDefinitions tierDef = getTierDefinitionForCurrentTier();
            if (tierDef != null)
            {
                return tierDef.maxBalance;
            }
            
            
            Debug.LogError("Could not find max balance for tier");
            return 0;            
        }
        
        /// <summary>
        /// Gets the current progress.
        /// </summary>
        /// <returns>The current progress.</returns>
        /// <param name="balance">Balance.</param>
        public float getCurrentProgress(long balance)
        {
            // The top tier reports 0 progress, so an open-ended maxBalance of -1 never enters the
            // division below.
            if (isMaxTier()) return 0;
            long minBalance = getTierMinBalance();
            long maxBalance = getTierMaxBalance();

            // Fraction of the way through the tier: min 1000, max 5000, balance 2000 gives 0.25.
            // Doubles avoid long overflow in the subtraction.
            return (float) (((double) balance - (double) minBalance) / ((double) maxBalance - (double) minBalance));
        }
        
        /// <summary>
        /// Tests if current tier is the max tier
        /// </summary>
        /// <returns><c>true</c>, if max tier was ised, <c>false</c> otherwise.</returns>
        public bool isMaxTier()
        {
            // Max tier means no row has number currentTier + 1, so tier numbers must be
            // consecutive for this to hold.
            List<BalanceTierDefinitions> tierList = AppSettingsManager.Instance.BalanceTiersDefinitionsList;

            foreach (BalanceTierDefinitions tier in tierList)
            {
                if(tier.balanceTier == currentTier + 1)
                {
                    return false;
                }
            }

            return true;
        }

        
        #endregion
        
        #region Controller Methods
        
        /// <summary>
        /// Gets the tier definition for current tier.
        /// </summary>
        /// <returns>The tier definition for current tier.</returns>
        private BalanceTierDefinitions getTierDefinitionForCurrentTier()
        {

            List<BalanceTierDefinitions> tierList = AppSettingsManager.Instance.BalanceTiersDefinitionsList;
            
            foreach (BalanceTierDefinitions tier in tierList)
            {
                if (tier.balanceTier == currentTier)
                    return tier;
            }

            return null;
        }
        
        #endregion

		#region Getters
		public int getCurrentTier(){
			return currentTier;
		}
		#endregion


		
	}
}
