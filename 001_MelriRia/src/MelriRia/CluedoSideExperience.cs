using System.Collections.Generic;

namespace MelriRia
{
	/// <summary>
	/// Cluedo (the suspect game): a spin that shows at least doorSymbolsToTrigger door symbols plays a
	/// round, in which one more of the suspects is ruled out. A game starts with all the configured
	/// suspects (the player picks one); when one suspect is left the game is over, and it is won with
	/// the chance "winChance" (in percent, from the configuration or the odds), which pays
	/// winTotalBetMultiplier total bets. The next round starts a new game. The door symbols carry
	/// CluedoSideExperienceSymbolData and the game state rides on the result data.
	/// </summary>
	public class CluedoSideExperience : ISideExperience
	{
		private CluedoSideExperienceConfiguration m_Configuration;
		private SideExperienceValueOdds m_Odds;
		private int m_SuspectsLeft;
		private long m_Reward;

		public CluedoSideExperience(CluedoSideExperienceConfiguration configuration)
		{
			m_Configuration = configuration;
			m_Odds = new SideExperienceValueOdds(SideExperienceDataType.CLUEDO, new Dictionary<string, float> { { "winChance", configuration.winChance } });
		}

		public void ModifyResultSetAfterCalculation(ResultSet resultSet, long reportBet, bool stickyWilds, long winAmount, long betForBalanceChange, long totalBet)
		{
			List<ResultSymbolData> doors = resultSet.actualSymbolsArray.getResultSymbolsListWithinDimensions().FindAll(s => s.IsOfType(m_Configuration.doorSymbol));
			if (doors.Count < m_Configuration.doorSymbolsToTrigger || m_Configuration.characters.Count < 2)
			{
				return;
			}
			foreach (ResultSymbolData door in doors)
			{
				door.AddSideExperienceData(new CluedoSideExperienceSymbolData());
			}

			var resultData = new CluedoSideExperienceResultData();
			if (m_SuspectsLeft <= 1)
			{
				resultData.isNewGame = true;
				m_SuspectsLeft = m_Configuration.characters.Count;
			}
			m_SuspectsLeft--;
			resultData.suspectsLeft = m_SuspectsLeft;
			if (m_SuspectsLeft == 1)
			{
				resultData.isGameOver = true;
				resultData.isWon = UnityEngine.Random.value * 100f < m_Odds.get("winChance");
				if (resultData.isWon)
				{
					// On a free spin the reported bet is 0, so the reward is counted from the bet the
					// balance was charged with.
					resultData.winAmount = betForBalanceChange * m_Configuration.winTotalBetMultiplier;
					m_Reward = resultData.winAmount;
				}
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

		public ISideExperienceOdds getSideExperinceOddsParser()
		{
			return m_Odds;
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
