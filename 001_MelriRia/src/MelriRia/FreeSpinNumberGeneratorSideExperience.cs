using System.Collections.Generic;

namespace MelriRia
{
	/// <summary>
	/// Free spin number generator: when a paid spin wins free spins, a number generator (shown by
	/// its own prefab) draws how many extra free spins the round gets, evenly from "minFreeSpins" to
	/// "maxFreeSpins" (its odds).
	/// </summary>
	public class FreeSpinNumberGeneratorSideExperience : ISideExperience
	{
		private SideExperienceValueOdds m_Odds;
		private bool m_IsFreeSpin;
		private int m_AdditionalFreeSpins;

		public FreeSpinNumberGeneratorSideExperience(SpinResultsCalcualtor calculator, MachineSettings machineSettings)
		{
			m_Odds = new SideExperienceValueOdds(SideExperienceDataType.FREE_SPIN_NUMBER_GENERATOR, new Dictionary<string, float> { { "minFreeSpins", 1f }, { "maxFreeSpins", 10f } });
		}

		public void ModifyResultSetBeforeCalculation(ResultSet resultSet, long spinNumber, bool stickyWilds, bool isFreeSpin, long bet, int currentFreeSpins)
		{
			m_IsFreeSpin = isFreeSpin;
		}

		public void ModifyResultSetAfterCalculation(ResultSet resultSet, long reportBet, bool stickyWilds, long winAmount, long betForBalanceChange, long totalBet)
		{
			if (!m_IsFreeSpin && resultSet.hasScatter)
			{
				m_AdditionalFreeSpins = UnityEngine.Random.Range((int)m_Odds.get("minFreeSpins"), (int)m_Odds.get("maxFreeSpins") + 1);
			}
		}

		public bool canCompleteExperience()
		{
			return m_AdditionalFreeSpins > 0;
		}

		public int GetAdditionalFreeSpins()
		{
			return m_AdditionalFreeSpins;
		}

		public void Reset()
		{
			m_AdditionalFreeSpins = 0;
		}

		public ISideExperienceOdds getSideExperinceOddsParser()
		{
			return m_Odds;
		}

		public bool hasFollowUpSpin()
		{
			return false;
		}

		public bool shouldRewardBonus(ResultSet resultSet)
		{
			return false;
		}

		public bool canCompleteExperienceInCascade()
		{
			return false;
		}

		public long getReward()
		{
			return 0;
		}

		public void ModifyOddsData(List<OddsData> oddsData, bool inFreeSpins = false)
		{
		}

		public void SetOddsData(List<OddsData> oddsData)
		{
		}

		public void OnBeforeResultSetOddsGeneration()
		{
		}

		public void ModifyWinningSymbolsCombinationWinsAfterCalculation(List<WinningSymbolsCombination> lineWins, List<WinningSymbolsCombination> specialWins)
		{
		}

		public bool ShouldRecalculateBigWinsAfterCalculation(ResultSet resultSet)
		{
			return false;
		}

		public void ModifyResultSetAfterCascade(ResultSet resultSet, List<ResultSymbolData> cascadedSymbols)
		{
		}

		public void ModifyResultBeforeCascadeCalculation(ResultSet resultSet, long betInCoins, List<ResultSymbolData> cascadedSymbols)
		{
		}

		public bool shouldRewardScatter(ResultSet resultSet)
		{
			return false;
		}

		public void addSideExperienceInitialData(ResultSet resultSet)
		{
		}

		public void OnAddedFreeSpins(int freeSpins)
		{
		}

		public void OnAddFlyingSackToSpinResult(ISpinResult spinResult)
		{
		}

		public void OnAddBonusToSpinResult(ISpinResult spinResult)
		{
		}

		public void onSpinEnded(ISpinResult spinResult)
		{
		}

		public void onMachineExit()
		{
		}

		public void onApplicationPause(bool isApplicationPaused)
		{
		}

		public void onGambleEnd(long gambleWin, long gambleBet)
		{
		}

		public bool shouldChangeBet(long bet, FOLLOW_UP_SPIN_TYPE followUpSpinType)
		{
			return false;
		}

		public long getNewBet(long bet)
		{
			return bet;
		}

		public bool shoudUseAverageBetNextSpin()
		{
			return false;
		}

		public long getAverageBetForNextSpin()
		{
			return 0;
		}

		public void setCompositeActiveMachines(int[] activeMachinesIDs)
		{
		}
	}
}
