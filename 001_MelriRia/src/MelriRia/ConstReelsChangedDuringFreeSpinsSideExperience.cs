using System.Collections.Generic;

namespace MelriRia
{
	/// <summary>
	/// Const reels changed during free spins: the free spins play on the machine's free-spin reel
	/// strips (the symbols generator switches to them). When a paid spin wins free spins, one of the
	/// feature reel sets is drawn and adds its free spins to the round. On the free spins, the wilds
	/// the changed reels bring carry ConstReelsChangedDuringFreeSpinsSymbolData, so the animation
	/// controller can play them.
	/// </summary>
	public class ConstReelsChangedDuringFreeSpinsSideExperience : ISideExperience
	{
		private SideExperiencesConfiguration.FeatureReel[] m_FeatureReels;
		private bool m_IsFreeSpin;
		private int m_AdditionalFreeSpins;

		public ConstReelsChangedDuringFreeSpinsSideExperience(ISymbolsGenerator symbolsGenerator, SideExperiencesConfiguration.FeatureReel[] featureReels)
		{
			m_FeatureReels = featureReels;
		}

		public void ModifyResultSetBeforeCalculation(ResultSet resultSet, long spinNumber, bool stickyWilds, bool isFreeSpin, long bet, int currentFreeSpins)
		{
			m_IsFreeSpin = isFreeSpin;
			if (!isFreeSpin)
			{
				return;
			}
			foreach (ResultSymbolData symbol in resultSet.actualSymbolsArray.getResultSymbolsListWithinDimensions())
			{
				if (symbol.symbolIdentifier == (int)OddsData.SYMBOLS.WILD)
				{
					symbol.AddSideExperienceData(new ConstReelsChangedDuringFreeSpinsSymbolData());
				}
			}
		}

		public void ModifyResultSetAfterCalculation(ResultSet resultSet, long reportBet, bool stickyWilds, long winAmount, long betForBalanceChange, long totalBet)
		{
			if (!m_IsFreeSpin && resultSet.hasScatter && m_FeatureReels != null && m_FeatureReels.Length > 0)
			{
				m_AdditionalFreeSpins = m_FeatureReels[UnityEngine.Random.Range(0, m_FeatureReels.Length)].freeSpins;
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
