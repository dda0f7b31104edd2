/*
 * Side-experience win worth zero that carries second-strike result data and the position where it
 * is shown. getSideWinType lets SecondStrikeDisplayer recognise the win, and the displayer then
 * casts to this class to read data and winPosition.
 */
using System.Collections.Generic;

namespace MelriRia
{
	public class SecondStrikeWin : ISideExperienceWin, IWin
	{
		public SecondStrikeResultData data { get; private set; }

		public SideExperienceWinPosition winPosition { get; private set; }

		public SecondStrikeWin(SideExperienceWinPosition winPosition, SecondStrikeResultData data)
		{
			this.data = data;
			this.winPosition = winPosition;
		}

		public WIN_TYPE getWinType()
		{
			return WIN_TYPE.SIDE_EXPERIENCE;
		}

		public long getWinAmount()
		{
			// Always zero; the displayer likewise reports 0 through onWinEnd.
			return 0L;
		}

		public List<ISideExperienceResultData> SideExperienceResultData
		{
			get
			{
				return null;
			}
			set
			{
			}
		}

		public SIDE_WIN_TYPE getSideWinType()
		{
			return SIDE_WIN_TYPE.SECOND_STRIKE_WIN;
		}
	}
}
