using System.Collections.Generic;

namespace MelriRia
{
	/// <summary>
	/// Night of the wolf: every moon (a BONUS symbol) that lands is collected and carries a value of
	/// a few total bets (MOON_VALUES). When MOONS_TARGET moons are collected the night is full: it
	/// pays the values of all its moons and a new night starts. The moons carry
	/// NightOfTheWolfSideExperienceSymbolData; the moons collected, the target and the reward ride on
	/// the result data.
	/// </summary>
	public class NightOfTheWolfSideExperience : ISideExperience
	{
		public const int MOONS_TARGET = 12;
		public static readonly int[] MOON_VALUES = { 1, 1, 2, 3, 5 };

		private int m_CollectedMoons;
		private long m_CollectedValue;
		private long m_Reward;

		public NightOfTheWolfSideExperience(MachineSettings machineSettings, SpinResultsCalcualtor calculator)
		{
		}

		public void ModifyResultSetAfterCalculation(ResultSet resultSet, long reportBet, bool stickyWilds, long winAmount, long betForBalanceChange, long totalBet)
		{
			List<ResultSymbolData> moons = resultSet.actualSymbolsArray.getResultSymbolsListWithinDimensions().FindAll(s => s.symbolIdentifier == (int)OddsData.SYMBOLS.BONUS);
			if (moons.Count == 0)
			{
				return;
			}
			foreach (ResultSymbolData moon in moons)
			{
				// On a free spin the reported bet is 0; moons are valued at the bet the balance was charged with.
				long moonValue = MOON_VALUES[UnityEngine.Random.Range(0, MOON_VALUES.Length)] * betForBalanceChange;
				moon.AddSideExperienceData(new NightOfTheWolfSideExperienceSymbolData(moonValue));
				m_CollectedMoons++;
				m_CollectedValue += moonValue;
			}
			var resultData = new NightOfTheWolfSideExperienceResultData();
			resultData.moonsTarget = MOONS_TARGET;
			resultData.collectedMoons = m_CollectedMoons;
			if (m_CollectedMoons >= MOONS_TARGET)
			{
				m_Reward = m_CollectedValue;
				resultData.reward = m_Reward;
				m_CollectedMoons = 0;
				m_CollectedValue = 0;
			}
			resultSet.AddSideExperienceResultData(resultData);
		}

		public bool canCompleteExperience()
		{
			return m_Reward > 0;
		}

		public long getReward()
		{
			return m_Reward;
		}

		public bool ShouldRecalculateBigWinsAfterCalculation(ResultSet resultSet)
		{
			return m_Reward > 0;
		}

		public void Reset()
		{
			m_Reward = 0;
		}

		public bool hasFollowUpSpin()
		{
			return false;
		}

		public void ModifyResultSetBeforeCalculation(ResultSet resultSet, long spinNumber, bool stickyWilds, bool isFreeSpin, long bet, int currentFreeSpins)
		{
		}

		public bool shouldRewardBonus(ResultSet resultSet)
		{
			return false;
		}

		public bool canCompleteExperienceInCascade()
		{
			return false;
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

		public int GetAdditionalFreeSpins()
		{
			return 0;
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

		public ISideExperienceOdds getSideExperinceOddsParser()
		{
			return null;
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
