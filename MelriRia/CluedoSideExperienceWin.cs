using System.Collections.Generic;

namespace MelriRia
{
	/// <summary>
	/// A cluedo round: the door symbols that played it and the game state. It pays the reward of
	/// a won game.
	/// </summary>
	public class CluedoSideExperienceWin : IWin, ISideExperienceWin
	{
		public List<CluedoSideExperienceSymbolData> symbolsSideExperienceData { get; private set; }
		public CluedoSideExperienceResultData resultData { get; private set; }
		public List<ISideExperienceResultData> SideExperienceResultData { get; set; }

		public CluedoSideExperienceWin(List<CluedoSideExperienceSymbolData> symbolsSideExperienceData, CluedoSideExperienceResultData resultData)
		{
			this.symbolsSideExperienceData = symbolsSideExperienceData;
			this.resultData = resultData;
		}

		public SIDE_WIN_TYPE getSideWinType()
		{
			return SIDE_WIN_TYPE.CLUEDU_WIN;
		}

		public WIN_TYPE getWinType()
		{
			return WIN_TYPE.SIDE_EXPERIENCE;
		}

		public long getWinAmount()
		{
			return resultData != null ? resultData.winAmount : 0;
		}
	}
}
