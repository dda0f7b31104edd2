/*
 * Turns the bet of each paid spin into fractional premium coins and passes them to a listener.
 * ModifyResultSetBeforeCalculation records whether the spin is a free spin.
 * ModifyResultSetAfterCalculation, which must follow it for the same spin, uses that flag to skip
 * free spins. All other interface members return neutral values or do nothing.
 */
using UnityEngine;
using System.Collections.Generic;

namespace MelriRia{
	public class SpinServiceBalanceTierComponent:ISideExperience {

		/// <summary>
		/// Listener that receives the premium coins added by a paid spin. While it is null nothing
		/// is computed, and getAddedPremiumBalance reports 0.
		/// </summary>
		public System.Action<float> onSpinServiceBalanceTierComponentChange;

		private MachineSettings m_MachineSettings;
		/// <summary>
		/// Premium coins from the latest result. They are cleared at the start of every
		/// after-calculation call, so a free spin or a spin with no listener leaves 0 here.
		/// </summary>
		private float currentSpinAddedPremium=0;
		
		/// <summary>
		/// Multiplier applied to the bet to get the premium balance in coins.
		/// </summary>
		private float m_PremiumPercentage;

		/// <summary>
		/// Written from inFreeSpins before calculation and read after it.
		/// </summary>
		private bool isFreeSpinThisSpin;

		public SpinServiceBalanceTierComponent(MachineSettings machineSettings,float premiumPercentage){
			m_MachineSettings=machineSettings;
			m_PremiumPercentage=premiumPercentage;

		}

		public bool canCompleteExperience(){return true;}
		public bool canCompleteExperienceInCascade(){return true;}
		public long getReward(){return 0;}
		public void ModifyOddsData(List<OddsData> oddsData, bool inFreeSpins = false){}
		public void SetOddsData(List<OddsData> oddsData){}
		public void Reset(){}
		public void OnBeforeResultSetOddsGeneration(){}
		public void ModifyResultSetBeforeCalculation(ResultSet resultSet, long spinCount, bool stickyWilds, bool inFreeSpins, long betInCoins, int currentFreeSpins) {isFreeSpinThisSpin=inFreeSpins;}
		public void ModifyWinningSymbolsCombinationWinsAfterCalculation(List<WinningSymbolsCombination> lineWins, List<WinningSymbolsCombination> specialWins) {}
		public void ModifyResultSetAfterCalculation(ResultSet resultSet, long spentTotalBet, bool stickyWilds, long winAmount, long totalBet, long totalBetWithFeatureTax) {
			currentSpinAddedPremium=0;
			if(!isFreeSpinThisSpin){
				long betForPremium;
				betForPremium=spentTotalBet;
				// When the machine charges a feature tax, the bet including the tax is used
				// instead of the spent total bet.
				if (m_MachineSettings.FEATURE_TAX_PERCENTAGE > 0){
					betForPremium=totalBetWithFeatureTax;
				}

				if(this.onSpinServiceBalanceTierComponentChange!=null){
					// Example: a bet of 1000 with a percentage of 0.02 gives a balance of 20
					// coins. With a premium coin value of 5 coins, that is 4 premium coins. The
					// result is kept as a float, so fractions survive.
					float addedPremiumBalance=betForPremium*this.m_PremiumPercentage;
					float premiumCoinValue=m_MachineSettings.data.premiumCoinConfigurations.PremiumCoinValueInCoins;
					// If the premium coin value is zero, this float division yields infinity or
					// NaN instead of throwing.
					float addedPremiumCoins=addedPremiumBalance/premiumCoinValue;
					this.currentSpinAddedPremium=addedPremiumCoins;
					this.onSpinServiceBalanceTierComponentChange(addedPremiumCoins);
				}
				this.isFreeSpinThisSpin=false;
			}
		}
		 public float getAddedPremiumBalance(){
			return this.currentSpinAddedPremium;
		}

		public bool ShouldRecalculateBigWinsAfterCalculation(ResultSet resultSet) {return false;}
		public bool hasFollowUpSpin(){return false;}
		public void ModifyResultSetAfterCascade(ResultSet resultSet, List<ResultSymbolData> cascadedSymbols){}
		public void ModifyResultBeforeCascadeCalculation(ResultSet resultSet, long betInCoins, List<ResultSymbolData> cascadedSymbols){}
		public bool shouldRewardScatter(ResultSet resultSet) {return false;}
		public bool shouldRewardBonus(ResultSet resultSet) {return false;}
		public void addSideExperienceInitialData(ResultSet resultSet) {}
		public void OnAddedFreeSpins(int freeSpins){}
		public void OnAddFlyingSackToSpinResult(ISpinResult spinresult){}
		public void OnAddBonusToSpinResult(ISpinResult spinresult){}
		public void onSpinEnded(ISpinResult spinResult){}
		public int GetAdditionalFreeSpins(){ return 0;}
		public void onMachineExit() {}
		public void onApplicationPause(bool isApplicationPaused){}
		public void onGambleEnd(long gambleWin, long gambleBet){}
		public bool shouldChangeBet (long bet, MelriRia.FOLLOW_UP_SPIN_TYPE followUpSpinType){ return false;}
		public long getNewBet (long bet){ return 0;}
		public ISideExperienceOdds getSideExperinceOddsParser () {return null;}
		public void setCompositeActiveMachines(int[] activeMachinesIDs){}
		public bool shoudUseAverageBetNextSpin (){return false;}
		public long getAverageBetForNextSpin (){return 0;}
	}

}
