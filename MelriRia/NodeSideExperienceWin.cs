using System.Collections.Generic;

namespace MelriRia
{
	/// <summary>
	/// Win of a node graph side experience, shown by the display graph at its position, with the
	/// node data of the symbols involved.
	/// </summary>
	public class NodeSideExperienceWin : IWin, ISideExperienceWin
	{
		private long m_WinAmount;

		public SideExperienceWinPosition position { get; private set; }
		public List<NodeSideExperienceSymbolData> symbolData { get; private set; }
		public List<ISideExperienceResultData> SideExperienceResultData { get; set; }

		public NodeSideExperienceWin(SideExperienceWinPosition position, long winAmount, List<NodeSideExperienceSymbolData> symbolData)
		{
			this.position = position;
			m_WinAmount = winAmount;
			this.symbolData = symbolData ?? new List<NodeSideExperienceSymbolData>();
		}

		public SIDE_WIN_TYPE getSideWinType()
		{
			return SIDE_WIN_TYPE.NODE_WIN;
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
