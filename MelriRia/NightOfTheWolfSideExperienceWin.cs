using System.Collections.Generic;

namespace MelriRia
{
	/// <summary>
	/// Night of the wolf win at one position: the moon symbols of the spin and the result data.
	/// It pays the reward of the result data.
	/// </summary>
	public class NightOfTheWolfSideExperienceWin : IWin, ISideExperienceWin
	{
		public List<NightOfTheWolfSideExperienceSymbolData> symbolsData { get; private set; }
		public NightOfTheWolfSideExperienceResultData resultData { get; private set; }
		public SideExperienceWinPosition position { get; private set; }
		public List<ISideExperienceResultData> SideExperienceResultData { get; set; }

		public NightOfTheWolfSideExperienceWin(List<NightOfTheWolfSideExperienceSymbolData> symbolsData, NightOfTheWolfSideExperienceResultData resultData, SideExperienceWinPosition position)
		{
			this.symbolsData = symbolsData;
			this.resultData = resultData;
			this.position = position;
		}

		public SIDE_WIN_TYPE getSideWinType()
		{
			return SIDE_WIN_TYPE.NIGHT_OF_THE_WOLF_WIN;
		}

		public WIN_TYPE getWinType()
		{
			return WIN_TYPE.SIDE_EXPERIENCE;
		}

		public long getWinAmount()
		{
			return resultData != null ? resultData.reward : 0;
		}
	}
}
