/*
 * Records a WildTunes side-experience win. It reports WILD_TUNES_WIN and SIDE_EXPERIENCE as its
 * types and a fixed win amount of zero, and carries the position it was given plus settable result
 * and symbol lists.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public class WildTunesSideExperienceWin : ISideExperienceWin, IWin
	{
		
		public SideExperienceWinPosition winPos;


		public WildTunesSideExperienceWin(SideExperienceWinPosition winPosition)
		{
			winPos = winPosition;
		}
		
		public SIDE_WIN_TYPE getSideWinType()
		{
			return SIDE_WIN_TYPE.WILD_TUNES_WIN;
		}
		
		public WIN_TYPE getWinType()
		{
			return WIN_TYPE.SIDE_EXPERIENCE;
		}
		
		public long getWinAmount()
		{
			return 0;
		}
		
		public List<ISideExperienceResultData> SideExperienceResultData 
		{
			get;
			set;
		}


		public List<WildTunesCompositeSideExperienceSymbolData> symbolData
		{
			  get;
			  set;
		}
		
	}
}
