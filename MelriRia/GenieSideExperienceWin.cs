/*
 * Win object for the genie event, carrying the amount to report and two views of the per-cell
 * records: the changed cells and all cells. The displayer reads both lists to drive the animation
 * and reports getWinAmount when it ends.
 */
using System.Collections.Generic;
namespace MelriRia
{
	public class GenieSideExperienceWin: IWin, ISideExperienceWin
	{
		long m_winAmount;

		List<GenieSideExperienceSymbolData> m_symbolsSideExperienceData;

		List<GenieSideExperienceSymbolData> m_allSymbolsSideExperienceData;

		List<ISideExperienceResultData> _sideExperienceResultData;

		public GenieSideExperienceWin(long winAmount, List<GenieSideExperienceSymbolData> symbolsSideExperienceData, List<GenieSideExperienceSymbolData> allSymbolsSideExperienceData)
		{
			m_winAmount = winAmount;
			m_allSymbolsSideExperienceData = allSymbolsSideExperienceData;
			m_symbolsSideExperienceData = symbolsSideExperienceData;
		}

		/// <summary>
		/// Returns a new list, so callers can alter it without touching the stored one; the records
		/// inside are shared.
		/// </summary>
		public List<GenieSideExperienceSymbolData> getSymbolsSideExperienceData()
		{
			return new List<GenieSideExperienceSymbolData>(m_symbolsSideExperienceData);
		}

		/// <summary>
		/// Returns the stored list itself, unlike getSymbolsSideExperienceData.
		/// </summary>
		public List<GenieSideExperienceSymbolData> getAllSymbolsSideExperienceData()
		{
			return m_allSymbolsSideExperienceData;
		}

		public SIDE_WIN_TYPE getSideWinType()
		{
			return SIDE_WIN_TYPE.GENIE_WIN;
		}
		
		public WIN_TYPE getWinType()
		{
			return WIN_TYPE.SIDE_EXPERIENCE;
		}

		public long getWinAmount()
		{
			return m_winAmount;
		}

		/// <summary>
		/// The constructor leaves this null until something assigns it.
		/// </summary>
		public List<ISideExperienceResultData> SideExperienceResultData
		{
			get { return _sideExperienceResultData; }
			set { _sideExperienceResultData = value; }
		}
	}
}
