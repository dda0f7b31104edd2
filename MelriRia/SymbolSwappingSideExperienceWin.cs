using System.Collections.Generic;

namespace MelriRia
{
	/// <summary>
	/// Symbol swapping win: the swapping symbols of the spin. It pays the side experience wins of
	/// the spin.
	/// </summary>
	public class SymbolSwappingSideExperienceWin : IWin, ISideExperienceWin
	{
		private long m_WinAmount;
		private List<SymbolSwappingSideExperienceSymbolData> m_SymbolsData;
		public List<ISideExperienceResultData> SideExperienceResultData { get; set; }

		public SymbolSwappingSideExperienceWin(long winAmount, List<SymbolSwappingSideExperienceSymbolData> symbolsData)
		{
			m_WinAmount = winAmount;
			m_SymbolsData = symbolsData;
		}

		public List<SymbolSwappingSideExperienceSymbolData> getSymbolsSideExperienceData()
		{
			return new List<SymbolSwappingSideExperienceSymbolData>(m_SymbolsData);
		}

		public SIDE_WIN_TYPE getSideWinType()
		{
			return SIDE_WIN_TYPE.SYMBOL_SWAPPING_WIN;
		}

		public WIN_TYPE getWinType()
		{
			return WIN_TYPE.SIDE_EXPERIENCE;
		}

		public long getWinAmount()
		{
			return m_WinAmount;
		}
	}
}
