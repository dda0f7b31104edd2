using System.Collections.Generic;

namespace MelriRia
{
	/// <summary>
	/// All ways wild: with the chance in its odds ("chance", 0..1) a spin turns one whole reel, picked
	/// at random among all but the first, wild before the win is calculated, so the reel completes
	/// every line that reaches it. The turned cells carry AllWaysWildSideExperienceSymbolData with
	/// their original identifiers.
	/// </summary>
	public class AllWaysWildSideExperience : ISideExperience
	{
		private MachineSettings m_MachineSettings;
		private SideExperienceValueOdds m_Odds;

		public AllWaysWildSideExperience(MachineSettings machineSettings)
		{
			m_MachineSettings = machineSettings;
			m_Odds = new SideExperienceValueOdds(SideExperienceDataType.ALL_WAYS_WILD_EXPERIENCE, new Dictionary<string, float> { { "chance", 0.05f } });
		}

		public void ModifyResultSetBeforeCalculation(ResultSet resultSet, long spinNumber, bool stickyWilds, bool isFreeSpin, long bet, int currentFreeSpins)
		{
			ResultSymbolData[][] symbols = resultSet.actualSymbolsArray.getResultSymbolsWithinDimensions();
			int columns = m_MachineSettings.GetMachineTableDimensions().numOfColumns;
			if (columns < 2 || !m_Odds.roll("chance"))
			{
				return;
			}
			int reel = UnityEngine.Random.Range(1, columns);
			foreach (ResultSymbolData symbol in symbols[reel])
			{
				symbol.AddSideExperienceData(new AllWaysWildSideExperienceSymbolData(symbol.itemIdentifier, symbol.symbolIdentifier));
				symbol.setSymbolDimensions(m_MachineSettings.HEIGHT_CONFIGURATION.wildDimensions);
			}
		}

		public ISideExperienceOdds getSideExperinceOddsParser()
		{
			return m_Odds;
		}

		public bool hasFollowUpSpin()
		{
			return false;
		}

		public void ModifyResultSetAfterCalculation(ResultSet resultSet, long reportBet, bool stickyWilds, long winAmount, long betForBalanceChange, long totalBet)
		{
		}

		public bool shouldRewardBonus(ResultSet resultSet)
		{
			return false;
		}

		public bool canCompleteExperience()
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

		public void Reset()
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
