using System.Collections.Generic;

namespace MelriRia
{
	/// <summary>
	/// Scatter to sticky wild: the scatters of the spin that wins free spins, and every scatter that
	/// lands during them, turn into wilds that stay on their cells for the rest of the free spins.
	/// A scatter turning carries shouldTurnWild; on the next free spins its cell counts as a wild
	/// while the reel still shows its drawn symbol under the displayer's wild (isWildButShouldLookNormal).
	/// The result data tells the displayer the last free spin, after which the wilds are gone.
	/// </summary>
	public class ScatterToStickyWildSideExperience : SideExperienceHooks
	{
		private MachineSettings m_MachineSettings;
		private List<int[]> m_StickyWilds = new List<int[]>();
		private bool m_IsFreeSpin;
		private bool m_IsLastFreeSpin;

		public ScatterToStickyWildSideExperience(MachineSettings machineSettings, SpinResultsCalcualtor calculator)
		{
			m_MachineSettings = machineSettings;
		}

		public override void ModifyResultSetBeforeCalculation(ResultSet resultSet, long spinNumber, bool stickyWilds, bool isFreeSpin, long bet, int currentFreeSpins)
		{
			m_IsFreeSpin = isFreeSpin;
			m_IsLastFreeSpin = isFreeSpin && currentFreeSpins == 0;
			if (!isFreeSpin)
			{
				m_StickyWilds.Clear();
				return;
			}
			ResultSymbolData[][] symbols = resultSet.actualSymbols;
			foreach (int[] cell in m_StickyWilds)
			{
				ResultSymbolData symbol = symbols[cell[0]][cell[1]];
				var data = new ScatterToStickyWildSideExperienceSymbolData();
				data.isWildButShouldLookNormal = true;
				data.originalItemIdentifier = symbol.itemIdentifier;
				data.originalSymbolIdentifier = symbol.symbolIdentifier;
				symbol.AddSideExperienceData(data);
				symbol.setSymbolDimensions(m_MachineSettings.HEIGHT_CONFIGURATION.wildDimensions);
			}
			var resultData = new ScatterToStickyWildSideExperienceResultData();
			resultData.isLastFreeSpin = m_IsLastFreeSpin;
			resultSet.AddSideExperienceResultData(resultData);
		}

		public override void ModifyResultSetAfterCalculation(ResultSet resultSet, long reportBet, bool stickyWilds, long winAmount, long betForBalanceChange, long totalBet)
		{
			// Scatters of a paid spin turn only when they won the free spins.
			if (!m_IsFreeSpin && !resultSet.hasScatter)
			{
				return;
			}
			ResultSymbolData[][] symbols = resultSet.actualSymbolsArray.getResultSymbolsWithinDimensions();
			for (int column = 0; column < symbols.Length; column++)
			{
				for (int row = 0; symbols[column] != null && row < symbols[column].Length; row++)
				{
					ResultSymbolData symbol = symbols[column][row];
					if (symbol.symbolIdentifier != (int)OddsData.SYMBOLS.SCATTER)
					{
						continue;
					}
					var data = new ScatterToStickyWildSideExperienceSymbolData();
					data.shouldTurnWild = true;
					data.originalItemIdentifier = symbol.itemIdentifier;
					data.originalSymbolIdentifier = symbol.symbolIdentifier;
					symbol.AddSideExperienceData(data);
					m_StickyWilds.Add(new int[] { column, row });
				}
			}
			if (m_IsLastFreeSpin && !resultSet.hasScatter)
			{
				m_StickyWilds.Clear();
			}
		}

		public override void onMachineExit()
		{
			m_StickyWilds.Clear();
		}
	}
}
