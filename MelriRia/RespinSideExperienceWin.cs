using System.Collections.Generic;

namespace MelriRia
{
	/// <summary>
	/// Respin win: the respin symbols on the reels and the result data. It pays the win gathered
	/// when the respins end.
	/// </summary>
	public class RespinSideExperienceWin : IWin, ISideExperienceWin
	{
		public List<RespinSideExperienceSymbolData> symbolsData { get; private set; }
		public RespinSideExperienceResultData resultData { get; private set; }
		private long m_WinAmount;
		public List<ISideExperienceResultData> SideExperienceResultData { get; set; }

		public RespinSideExperienceWin(long winAmount, List<RespinSideExperienceSymbolData> symbolsData, RespinSideExperienceResultData resultData)
		{
			m_WinAmount = winAmount;
			this.symbolsData = symbolsData;
			this.resultData = resultData;
		}

		public SIDE_WIN_TYPE getSideWinType()
		{
			return SIDE_WIN_TYPE.RESPIN_WIN;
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
