using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// Sticky line wins during respin: a spin that meets the trigger of the configuration (any line
	/// win, or a wild in the middle cell of the reels together with a line win) gives one respin, in
	/// which the symbols of its winning lines stay where they are and the other cells spin again.
	/// </summary>
	public class StickyLineWinsDuringRespinSideExperience : SideExperienceHooks
	{
		private MachineSettings m_MachineSettings;
		private StickyLineWinsDuringRespinSideExperienceConfiguration m_Configuration;
		private List<Vector2> m_WinningCells = new List<Vector2>();
		private Dictionary<Vector2, string> m_StickyCells = new Dictionary<Vector2, string>();
		private bool m_IsRespin;
		private bool m_RespinPending;

		public StickyLineWinsDuringRespinSideExperience(MachineSettings machineSettings, SpinResultsCalcualtor calculator, StickyLineWinsDuringRespinSideExperienceConfiguration configuration)
		{
			m_MachineSettings = machineSettings;
			m_Configuration = configuration;
		}

		public override void ModifyResultSetBeforeCalculation(ResultSet resultSet, long spinNumber, bool stickyWilds, bool isFreeSpin, long bet, int currentFreeSpins)
		{
			m_WinningCells.Clear();
			m_IsRespin = m_RespinPending;
			m_RespinPending = false;
			if (!m_IsRespin)
			{
				m_StickyCells.Clear();
				return;
			}
			foreach (KeyValuePair<Vector2, string> cell in m_StickyCells)
			{
				resultSet.actualSymbols[(int)cell.Key.x][(int)cell.Key.y].setSymbolDimensions(m_MachineSettings.HEIGHT_CONFIGURATION.getSymbolDimensionByItemId(cell.Value));
			}
		}

		public override void ModifyWinningSymbolsCombinationWinsAfterCalculation(List<WinningSymbolsCombination> lineWins, List<WinningSymbolsCombination> specialWins)
		{
			foreach (WinningSymbolsCombination lineWin in lineWins)
			{
				m_WinningCells.AddRange(lineWin.winningSymbols);
			}
		}

		public override void ModifyResultSetAfterCalculation(ResultSet resultSet, long reportBet, bool stickyWilds, long winAmount, long betForBalanceChange, long totalBet)
		{
			// A respin does not give another one.
			if (m_IsRespin || m_WinningCells.Count == 0)
			{
				return;
			}
			if (m_Configuration.Trigger == StickyLineWinsDuringRespinSideExperienceConfiguration.eStickyLineWinsTrigger.WILD_IN_THE_MIDDLE)
			{
				ResultSymbolData[][] symbols = resultSet.actualSymbolsArray.getResultSymbolsWithinDimensions();
				ResultSymbolData middle = symbols[symbols.Length / 2][symbols[0].Length / 2];
				if (middle.symbolIdentifier != (int)OddsData.SYMBOLS.WILD)
				{
					return;
				}
			}
			foreach (Vector2 cell in m_WinningCells)
			{
				m_StickyCells[cell] = resultSet.actualSymbols[(int)cell.x][(int)cell.y].itemIdentifier;
			}
			m_RespinPending = true;
			resultSet.setRespinForResultSet(1);
		}

		public override bool hasFollowUpSpin()
		{
			return m_RespinPending;
		}

		public override void onMachineExit()
		{
			m_RespinPending = false;
		}
	}
}
