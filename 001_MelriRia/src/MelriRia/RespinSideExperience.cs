using System.Collections.Generic;

namespace MelriRia
{
	/// <summary>
	/// Respin: when enough respin symbols land together ("triggerCount" of the symbol type
	/// "respinSymbol", an OddsData.SYMBOLS value), they are held on the reels and the other cells spin
	/// again, "respins" times. Each respin that lands a new respin symbol holds it too and starts the
	/// count again. Every cell holding a respin symbol carries RespinSideExperienceSymbolData (isNew on
	/// the spin it landed), and the result data tells the respins left and the win gathered over the
	/// round, which the respin animator shows at its end (each spin's win is paid with that spin).
	/// </summary>
	public class RespinSideExperience : ISideExperience
	{
		private class HeldSymbol
		{
			public int reel;
			public int row;
			public string itemIdentifier;
		}

		private MachineSettings m_MachineSettings;
		private SideExperienceValueOdds m_Odds;
		private List<HeldSymbol> m_Held = new List<HeldSymbol>();
		private int m_RespinsLeft;
		private bool m_RoundRunning;
		private long m_AccumulatedWin;
		private RespinSideExperienceResultData m_ResultData;

		public RespinSideExperience(MachineSettings machineSettings, SpinResultsCalcualtor calculator, ISymbolsGenerator symbolsGenerator)
		{
			m_MachineSettings = machineSettings;
			m_Odds = new SideExperienceValueOdds(SideExperienceDataType.RESPIN_EXPERIENCE, new Dictionary<string, float> {
				{ "respinSymbol", (float)OddsData.SYMBOLS.WILD }, { "triggerCount", 3f }, { "respins", 3f } });
		}

		public void ModifyResultSetBeforeCalculation(ResultSet resultSet, long spinNumber, bool stickyWilds, bool isFreeSpin, long bet, int currentFreeSpins)
		{
			m_ResultData = null;
			bool isRespin = m_RespinsLeft > 0;
			if (isRespin)
			{
				m_RespinsLeft--;
			}
			else
			{
				m_Held.Clear();
				m_AccumulatedWin = 0;
			}

			ResultSymbolData[][] symbols = resultSet.actualSymbolsArray.getResultSymbolsWithinDimensions();
			int respinSymbol = (int)m_Odds.get("respinSymbol");
			List<HeldSymbol> landed = new List<HeldSymbol>();
			for (int reel = 0; reel < symbols.Length; reel++)
			{
				if (symbols[reel] == null)
				{
					continue;
				}
				for (int row = 0; row < symbols[reel].Length; row++)
				{
					HeldSymbol held = m_Held.Find(h => h.reel == reel && h.row == row);
					if (held != null)
					{
						// A held symbol stays where it is during the round.
						symbols[reel][row].setSymbolDimensions(m_MachineSettings.HEIGHT_CONFIGURATION.getSymbolDimensionByItemId(held.itemIdentifier));
						symbols[reel][row].AddSideExperienceData(new RespinSideExperienceSymbolData(held.itemIdentifier, false));
					}
					else if (symbols[reel][row].symbolIdentifier == respinSymbol)
					{
						landed.Add(new HeldSymbol { reel = reel, row = row, itemIdentifier = symbols[reel][row].itemIdentifier });
					}
				}
			}

			if (!isRespin && landed.Count < (int)m_Odds.get("triggerCount"))
			{
				m_RoundRunning = false;
				return;
			}
			if (landed.Count > 0)
			{
				m_RespinsLeft = (int)m_Odds.get("respins");
			}
			foreach (HeldSymbol held in landed)
			{
				symbols[held.reel][held.row].AddSideExperienceData(new RespinSideExperienceSymbolData(held.itemIdentifier, true));
				m_Held.Add(held);
			}
			m_RoundRunning = true;
			resultSet.setRespinForResultSet(m_RespinsLeft);
			m_ResultData = new RespinSideExperienceResultData();
			m_ResultData.respinSymbol = m_Held[0].itemIdentifier;
			m_ResultData.respinsLeft = m_RespinsLeft;
			resultSet.AddSideExperienceResultData(m_ResultData);
		}

		public void ModifyResultSetAfterCalculation(ResultSet resultSet, long reportBet, bool stickyWilds, long winAmount, long betForBalanceChange, long totalBet)
		{
			if (m_RoundRunning && m_ResultData != null)
			{
				m_AccumulatedWin += winAmount;
				m_ResultData.accumulatedWin = m_AccumulatedWin;
			}
		}

		public bool hasFollowUpSpin()
		{
			return m_RespinsLeft > 0;
		}

		public ISideExperienceOdds getSideExperinceOddsParser()
		{
			return m_Odds;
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
