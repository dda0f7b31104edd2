using System.Collections.Generic;

namespace MelriRia
{
	/// <summary>
	/// Consecutive wins: every winning spin in a row turns one more of the configured symbols wild,
	/// in the order of the configuration (one win in a row: the first symbol, two: the first two...).
	/// A spin without a win ends the streak. The streak and the symbols turned wild ride on the result
	/// data, and each cell turned wild keeps the symbol it was, whose wild animation the reel shows.
	/// </summary>
	public class ConsecutiveWinsSideExperience : SideExperienceHooks
	{
		/// <summary>The streak a spin was played with and the symbols it turned wild.</summary>
		public class ConsecutiveWinsSideExperienceResultData : ISideExperienceResultData
		{
			public int consecutiveWins;
			public List<OddsData.SYMBOLS> wildSymbols = new List<OddsData.SYMBOLS>();

			public SideExperienceDataType type
			{
				get { return SideExperienceDataType.CONSECUTIVE_WINS; }
			}
		}

		private MachineSettings m_MachineSettings;
		private List<ConsecutiveWinsSymbols> m_Symbols;
		private int m_ConsecutiveWins;

		public ConsecutiveWinsSideExperience(SpinResultsCalcualtor calculator, MachineSettings machineSettings)
		{
			m_MachineSettings = machineSettings;
			m_Symbols = machineSettings.data.sideExperiencesConfiguration.consecutiveWinsSideExperienceConfiguration.symbolsList;
		}

		public override void ModifyResultSetBeforeCalculation(ResultSet resultSet, long spinNumber, bool stickyWilds, bool isFreeSpin, long bet, int currentFreeSpins)
		{
			var resultData = new ConsecutiveWinsSideExperienceResultData();
			resultData.consecutiveWins = m_ConsecutiveWins;
			for (int i = 0; i < m_ConsecutiveWins && i < m_Symbols.Count; i++)
			{
				resultData.wildSymbols.Add(m_Symbols[i].symbol);
			}
			foreach (ResultSymbolData symbol in resultSet.actualSymbolsArray.getResultSymbolsListWithinDimensions())
			{
				if (resultData.wildSymbols.Contains((OddsData.SYMBOLS)symbol.symbolIdentifier))
				{
					symbol.AddSideExperienceData(new ConsecutiveWinsSideExperienceSymbolData((OddsData.SYMBOLS)symbol.symbolIdentifier));
					symbol.setSymbolDimensions(m_MachineSettings.HEIGHT_CONFIGURATION.wildDimensions);
				}
			}
			resultSet.AddSideExperienceResultData(resultData);
		}

		public override void ModifyResultSetAfterCalculation(ResultSet resultSet, long reportBet, bool stickyWilds, long winAmount, long betForBalanceChange, long totalBet)
		{
			m_ConsecutiveWins = winAmount > 0 ? m_ConsecutiveWins + 1 : 0;
		}

		public override void onMachineExit()
		{
			m_ConsecutiveWins = 0;
		}
	}
}
