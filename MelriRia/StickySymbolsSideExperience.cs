using System.Collections.Generic;

namespace MelriRia
{
	/// <summary>
	/// Sticky symbols: wilds that land become sticky and give respins (STICKY_RESPINS). The sticky
	/// wilds stay where they are during the respins, and every wild a respin lands sticks too and
	/// starts the count again. Each sticky cell carries StickySymbolsSideExperienceSymbolData
	/// (shouldBecomeSticky on the spin it landed, shouldEndExperience on the last respin, which also
	/// carries the line win gathered over the round); the result data tells the respins left. The
	/// first spin of a scatter round starts no sticky wilds unless the machine's settings say
	/// STICKY_ON_FIRST_SCATTER_SPIN.
	/// </summary>
	public class StickySymbolsSideExperience : SideExperienceHooks
	{
		/// <summary>Respins given by the wilds that start the experience or land during it.</summary>
		public const int STICKY_RESPINS = 2;

		private MachineSettings m_MachineSettings;
		private bool[][] m_Sticky;
		private int m_RespinsLeft;
		private bool m_Running;
		private long m_AccumulatedLineWin;
		private List<StickySymbolsSideExperienceSymbolData> m_SpinData = new List<StickySymbolsSideExperienceSymbolData>();
		private StickySymbolResultData m_ResultData;
		private bool m_InScatterRound;

		public StickySymbolsSideExperience(MachineSettings machineSettings, SpinResultsCalcualtor calculator)
		{
			m_MachineSettings = machineSettings;
		}

		public override void ModifyResultSetBeforeCalculation(ResultSet resultSet, long spinNumber, bool stickyWilds, bool isFreeSpin, long bet, int currentFreeSpins)
		{
			m_SpinData.Clear();
			m_ResultData = null;
			ResultSymbolData[][] symbols = resultSet.actualSymbolsArray.getResultSymbolsWithinDimensions();
			bool isRespin = m_RespinsLeft > 0;
			// A free spin that is not one of these respins is a scatter round's spin; a paid spin ends the round.
			bool firstScatterSpin = isFreeSpin && !isRespin && !m_InScatterRound;
			m_InScatterRound = isFreeSpin && (m_InScatterRound || !isRespin);
			if (firstScatterSpin && !m_MachineSettings.STICKY_ON_FIRST_SCATTER_SPIN)
			{
				m_Running = false;
				return;
			}
			if (isRespin)
			{
				m_RespinsLeft--;
			}
			else
			{
				m_Sticky = new bool[symbols.Length][];
				m_AccumulatedLineWin = 0;
			}

			bool newSticky = false;
			for (int column = 0; column < symbols.Length; column++)
			{
				if (symbols[column] == null)
				{
					continue;
				}
				if (m_Sticky[column] == null)
				{
					m_Sticky[column] = new bool[symbols[column].Length];
				}
				for (int row = 0; row < symbols[column].Length; row++)
				{
					ResultSymbolData symbol = symbols[column][row];
					bool wasSticky = m_Sticky[column][row];
					if (wasSticky)
					{
						symbol.setSymbolDimensions(m_MachineSettings.HEIGHT_CONFIGURATION.wildDimensions);
					}
					else if (symbol.symbolIdentifier == (int)OddsData.SYMBOLS.WILD)
					{
						m_Sticky[column][row] = true;
						newSticky = true;
					}
					else
					{
						continue;
					}
					var data = new StickySymbolsSideExperienceSymbolData(!wasSticky, symbol.itemIdentifier, symbol.symbolIdentifier, false, false, row, column, false);
					symbol.AddSideExperienceData(data);
					m_SpinData.Add(data);
				}
			}

			if (newSticky)
			{
				m_RespinsLeft = STICKY_RESPINS;
			}
			m_Running = m_SpinData.Count > 0;
			if (!m_Running)
			{
				return;
			}
			bool lastSpin = m_RespinsLeft == 0;
			foreach (var data in m_SpinData)
			{
				data.shouldEndExperience = lastSpin;
			}
			resultSet.setRespinForResultSet(m_RespinsLeft);
			m_ResultData = new StickySymbolResultData(m_RespinsLeft, lastSpin, 0);
			resultSet.AddSideExperienceResultData(m_ResultData);
		}

		public override void ModifyResultSetAfterCalculation(ResultSet resultSet, long reportBet, bool stickyWilds, long winAmount, long betForBalanceChange, long totalBet)
		{
			if (!m_Running || m_ResultData == null)
			{
				return;
			}
			m_AccumulatedLineWin += winAmount;
			m_ResultData.accumulatedLineWin = m_AccumulatedLineWin;
			foreach (var data in m_SpinData)
			{
				data.accumulatedExperienceWin = m_AccumulatedLineWin;
				if (m_ResultData.lastSpin)
				{
					data.winAmount = m_AccumulatedLineWin;
				}
			}
		}

		public override bool hasFollowUpSpin()
		{
			return m_RespinsLeft > 0;
		}

		public override void onMachineExit()
		{
			m_RespinsLeft = 0;
		}
	}
}
