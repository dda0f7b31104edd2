using System.Collections.Generic;

namespace MelriRia
{
	/// <summary>
	/// A feature that rides on a machine's spins. The spin services call its hooks in a fixed order on
	/// every spin: before the odds are drawn, on the odds, on the drawn grid before and after the win
	/// calculation (and around each cascade step), and when the spin, a gamble or the machine ends.
	/// When it can complete, it hands out its reward, extra free spins, a scatter or a bonus.
	/// </summary>
	public interface ISideExperience
	{
		/// <summary>True while the experience wants another spin of its own (a respin) next.</summary>
		bool hasFollowUpSpin();
		/// <summary>Changes the drawn grid before its wins are calculated; the third flag is the sticky-wilds state (the cascade state on a cascading machine).</summary>
		void ModifyResultSetBeforeCalculation(ResultSet resultSet, long spinNumber, bool isCascade, bool isFreeSpin, long bet, int currentFreeSpins);
		/// <summary>Sees the calculated spin: the bet reported (0 on a follow-up spin), the win, the bet taken from the balance and the total bet with feature tax.</summary>
		void ModifyResultSetAfterCalculation(ResultSet results, long reportBet, bool isCascade, long winForInitialBet, long betForBalanceChange, long totalBetByCustomer);
		bool shouldRewardBonus(ResultSet resultSet);
		/// <summary>True once the experience has a reward to hand out after this spin.</summary>
		bool canCompleteExperience();
		bool canCompleteExperienceInCascade();
		long getReward();
		void ModifyOddsData(List<OddsData> oddsData, bool inFreeSpins = false);
		void SetOddsData(List<OddsData> oddsData);
		/// <summary>Called after the reward was taken, to start over.</summary>
		void Reset();
		void OnBeforeResultSetOddsGeneration();
		void ModifyWinningSymbolsCombinationWinsAfterCalculation(List<WinningSymbolsCombination> lineWins, List<WinningSymbolsCombination> specialWins);
		bool ShouldRecalculateBigWinsAfterCalculation(ResultSet resultSet);
		void ModifyResultSetAfterCascade(ResultSet resultSet, List<ResultSymbolData> cascadedSymbols);
		void ModifyResultBeforeCascadeCalculation(ResultSet resultSet, long betInCoins, List<ResultSymbolData> cascadedSymbols);
		bool shouldRewardScatter(ResultSet resultSet);
		/// <summary>Adds the experience's data to the grid shown when the machine opens.</summary>
		void addSideExperienceInitialData(ResultSet resultSet);
		void OnAddedFreeSpins(int freeSpins);
		void OnAddFlyingSackToSpinResult(ISpinResult spinresult);
		void OnAddBonusToSpinResult(ISpinResult spinresult);
		void onSpinEnded(ISpinResult spinResult);
		int GetAdditionalFreeSpins();
		void onMachineExit();
		void onApplicationPause(bool isApplicationPaused);
		void onGambleEnd(long gambleWin, long gambleBet);
		/// <summary>True when the experience wants the next spin played at another bet, given by getNewBet.</summary>
		bool shouldChangeBet(long bet, FOLLOW_UP_SPIN_TYPE followUpSpinType);
		long getNewBet(long bet);
		/// <summary>The parser of the experience's part of the server odds, or null when it has none.</summary>
		ISideExperienceOdds getSideExperinceOddsParser();
		bool shoudUseAverageBetNextSpin();
		long getAverageBetForNextSpin();
		/// <summary>Tells a composite machine's experience which of its machines are playing.</summary>
		void setCompositeActiveMachines(int[] activeMachinesIDs);
	}
}
