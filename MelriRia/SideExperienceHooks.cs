using System.Collections.Generic;

namespace MelriRia
{
	/// <summary>
	/// Every hook of ISideExperience doing nothing: no follow-up spin, no bonus or scatter, no extra
	/// free spins, the same bet, no odds parser, and no reward until m_Reward is set (it completes the
	/// experience, recalculates big wins and is cleared on Reset). A side experience derives from it
	/// and overrides only the hooks it uses.
	/// </summary>
	public abstract class SideExperienceHooks : ISideExperience
	{
		protected long m_Reward;

		public virtual bool hasFollowUpSpin() { return false; }
		public virtual void ModifyResultSetBeforeCalculation(ResultSet resultSet, long spinNumber, bool isCascade, bool isFreeSpin, long bet, int currentFreeSpins) { }
		public virtual void ModifyResultSetAfterCalculation(ResultSet results, long reportBet, bool isCascade, long winForInitialBet, long betForBalanceChange, long totalBetByCustomer) { }
		public virtual bool shouldRewardBonus(ResultSet resultSet) { return false; }
		public virtual bool canCompleteExperience() { return m_Reward > 0; }
		public virtual bool canCompleteExperienceInCascade() { return false; }
		public virtual long getReward() { return m_Reward; }
		public virtual void ModifyOddsData(List<OddsData> oddsData, bool inFreeSpins = false) { }
		public virtual void SetOddsData(List<OddsData> oddsData) { }
		public virtual void Reset() { m_Reward = 0; }
		public virtual void OnBeforeResultSetOddsGeneration() { }
		public virtual void ModifyWinningSymbolsCombinationWinsAfterCalculation(List<WinningSymbolsCombination> lineWins, List<WinningSymbolsCombination> specialWins) { }
		public virtual bool ShouldRecalculateBigWinsAfterCalculation(ResultSet resultSet) { return m_Reward > 0; }
		public virtual void ModifyResultSetAfterCascade(ResultSet resultSet, List<ResultSymbolData> cascadedSymbols) { }
		public virtual void ModifyResultBeforeCascadeCalculation(ResultSet resultSet, long betInCoins, List<ResultSymbolData> cascadedSymbols) { }
		public virtual bool shouldRewardScatter(ResultSet resultSet) { return false; }
		public virtual void addSideExperienceInitialData(ResultSet resultSet) { }
		public virtual void OnAddedFreeSpins(int freeSpins) { }
		public virtual void OnAddFlyingSackToSpinResult(ISpinResult spinresult) { }
		public virtual void OnAddBonusToSpinResult(ISpinResult spinresult) { }
		public virtual void onSpinEnded(ISpinResult spinResult) { }
		public virtual int GetAdditionalFreeSpins() { return 0; }
		public virtual void onMachineExit() { }
		public virtual void onApplicationPause(bool isApplicationPaused) { }
		public virtual void onGambleEnd(long gambleWin, long gambleBet) { }
		public virtual bool shouldChangeBet(long bet, FOLLOW_UP_SPIN_TYPE followUpSpinType) { return false; }
		public virtual long getNewBet(long bet) { return bet; }
		public virtual ISideExperienceOdds getSideExperinceOddsParser() { return null; }
		public virtual bool shoudUseAverageBetNextSpin() { return false; }
		public virtual long getAverageBetForNextSpin() { return 0; }
		public virtual void setCompositeActiveMachines(int[] activeMachinesIDs) { }
	}
}
