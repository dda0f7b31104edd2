using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// On-reels wilds: with the chance ON_REELS_WILD_CHANCE a spin drops one to MAX_WILDS wilds on
	/// random cells of the reels before the win is calculated. The cells (x the reel, y the row) ride
	/// on the result data, so the experience's prefab can draw the wilds over the stopped reels.
	/// </summary>
	public class OnReelsWildSideExperience : ISideExperience
	{
		/// <summary>The cells the wilds dropped on.</summary>
		public class OnReelsWildSideExperienceResultData : ISideExperienceResultData
		{
			public List<Vector2> wildCells = new List<Vector2>();

			public SideExperienceDataType type
			{
				get { return SideExperienceDataType.ON_REELS_WILD; }
			}
		}

		public const float ON_REELS_WILD_CHANCE = 0.1f;
		public const int MAX_WILDS = 3;

		private MachineSettings m_MachineSettings;

		public OnReelsWildSideExperience(SpinResultsCalcualtor calculator, MachineSettings machineSettings)
		{
			m_MachineSettings = machineSettings;
		}

		public void ModifyResultSetBeforeCalculation(ResultSet resultSet, long spinNumber, bool stickyWilds, bool isFreeSpin, long bet, int currentFreeSpins)
		{
			if (UnityEngine.Random.value >= ON_REELS_WILD_CHANCE)
			{
				return;
			}
			ResultSymbolData[][] symbols = resultSet.actualSymbolsArray.getResultSymbolsWithinDimensions();
			int columns = m_MachineSettings.GetMachineTableDimensions().numOfColumns;
			var resultData = new OnReelsWildSideExperienceResultData();
			int wilds = UnityEngine.Random.Range(1, MAX_WILDS + 1);
			for (int i = 0; i < wilds; i++)
			{
				int column = UnityEngine.Random.Range(0, columns);
				int row = UnityEngine.Random.Range(0, symbols[column].Length);
				var cell = new Vector2(column, row);
				if (!resultData.wildCells.Contains(cell))
				{
					symbols[column][row].setSymbolDimensions(m_MachineSettings.HEIGHT_CONFIGURATION.wildDimensions);
					resultData.wildCells.Add(cell);
				}
			}
			resultSet.AddSideExperienceResultData(resultData);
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
