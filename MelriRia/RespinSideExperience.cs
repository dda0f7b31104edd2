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
	public class RespinSideExperience : SideExperienceHooks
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

		public override void ModifyResultSetBeforeCalculation(ResultSet resultSet, long spinNumber, bool stickyWilds, bool isFreeSpin, long bet, int currentFreeSpins)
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

		public override void ModifyResultSetAfterCalculation(ResultSet resultSet, long reportBet, bool stickyWilds, long winAmount, long betForBalanceChange, long totalBet)
		{
			if (m_RoundRunning && m_ResultData != null)
			{
				m_AccumulatedWin += winAmount;
				m_ResultData.accumulatedWin = m_AccumulatedWin;
			}
		}

		public override bool hasFollowUpSpin()
		{
			return m_RespinsLeft > 0;
		}

		public override ISideExperienceOdds getSideExperinceOddsParser()
		{
			return m_Odds;
		}
	}
}
