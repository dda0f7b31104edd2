using System.Collections.Generic;

namespace MelriRia
{
	/// <summary>
	/// Bunny hop: a board of fields, each worth a number of total bets (BOARD), with the bunny standing
	/// on one of them. A spin that shows the dice symbol (a BONUS symbol) rolls the dice (1 to 6) and
	/// the bunny hops that many fields on, one by one, going round the board; the field it stops on
	/// pays. The hops, the dice, the bunny's place and the board ride on the result data, the dice
	/// symbol carries BunnyHopSideExperienceSymbolData.
	/// </summary>
	public class BunnyHopSideExperience : ISideExperience
	{
		/// <summary>The reward of each field of the board, in total bets (0: an empty field).</summary>
		public static readonly int[] BOARD = { 0, 1, 0, 2, 0, 1, 3, 0, 2, 0, 5, 10 };

		private int m_NumberOfLines;
		private int m_BunnyPosition;
		private long m_Reward;

		public BunnyHopSideExperience(SideExperiencesConfiguration.BunnyHopConfiguration configuration, int numberOfLines)
		{
			m_NumberOfLines = numberOfLines;
		}

		public void ModifyResultSetBeforeCalculation(ResultSet resultSet, long spinNumber, bool stickyWilds, bool isFreeSpin, long bet, int currentFreeSpins)
		{
			ResultSymbolData dice = resultSet.actualSymbolsArray.getResultSymbolsListWithinDimensions().Find(s => s.symbolIdentifier == (int)OddsData.SYMBOLS.BONUS);
			if (dice == null)
			{
				return;
			}
			dice.AddSideExperienceData(new BunnyHopSideExperienceSymbolData());

			var resultData = new BunnyHopSideExperienceResultData();
			resultData.m_DiceResult = UnityEngine.Random.Range(1, 7);
			resultData.m_Board.AddRange(BOARD);
			resultData.m_InFreeSpins = isFreeSpin;
			long totalBet = bet * m_NumberOfLines;
			for (int hop = 1; hop <= resultData.m_DiceResult; hop++)
			{
				m_BunnyPosition = (m_BunnyPosition + 1) % BOARD.Length;
				long reward = hop == resultData.m_DiceResult ? BOARD[m_BunnyPosition] * totalBet : 0;
				resultData.m_BunnyMoves.Add(new BunnyHopSideExperienceMove(m_BunnyPosition, reward));
				m_Reward += reward;
			}
			resultData.m_BunnyPosition = m_BunnyPosition;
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

		public void ModifyResultSetAfterCalculation(ResultSet resultSet, long reportBet, bool stickyWilds, long winAmount, long betForBalanceChange, long totalBet)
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
