/*
 * Holds a fixed win amount and the per-symbol data for one spin and reports itself as a side
 * experience win; nothing is calculated here.
 */
using System.Collections.Generic;

namespace MelriRia
{
	/// <summary>
	/// Symbols-to-wild win: the symbols turned into wilds this spin.
	/// </summary>
	public class SymbolsToWildSideExperienceWin : IWin, ISideExperienceWin
	{
		private long m_WinAmount;
		public List<SymbolsToWildSideExperienceSymbolData> symbolsData { get; private set; }
		/// <summary>
		/// The constructor does not set this, so it stays null until a caller assigns it.
		/// </summary>
		public List<ISideExperienceResultData> SideExperienceResultData { get; set; }

		public SymbolsToWildSideExperienceWin(long winAmount, List<SymbolsToWildSideExperienceSymbolData> symbolsData)
		{
			m_WinAmount = winAmount;
			// A null list becomes an empty one, so symbolsData is never null and readers can loop
			// over it without a check.
			this.symbolsData = symbolsData ?? new List<SymbolsToWildSideExperienceSymbolData>();
		}

		public SIDE_WIN_TYPE getSideWinType()
		{
			return SIDE_WIN_TYPE.SYMBOLS_TO_WILD_WIN;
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
