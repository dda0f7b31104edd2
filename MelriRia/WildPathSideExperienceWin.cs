/*
 * Carries a wild-path result from the director to the displayer: the win amount and the wild-path
 * entries of the result symbols. Its win type and side-win type are fixed, and the displayer
 * checks both before casting.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia{
	public class WildPathSideExperienceWin : IWin, ISideExperienceWin
	{        
		private long winAmount;
		private List<WildPathSideExperienceSymbolData> symbolsSideExperienceData;

        private List<ISideExperienceResultData> _sideExperienceResultData;

		public WildPathSideExperienceWin(long winAmount,
			List<WildPathSideExperienceSymbolData> symbolsSideExperienceData)
		{
			this.winAmount = winAmount;
			this.symbolsSideExperienceData = symbolsSideExperienceData;
		}

		public List<ISideExperienceResultData> SideExperienceResultData { 
			get { return _sideExperienceResultData; } 
            set { _sideExperienceResultData = value; }
		}

		public SIDE_WIN_TYPE getSideWinType() {
			return SIDE_WIN_TYPE.WILD_PATH_WIN;
		}

		public WIN_TYPE getWinType()
		{
			return WIN_TYPE.SIDE_EXPERIENCE;
		}

		public long getWinAmount ()
		{
			return winAmount;
		}
			
		public List<WildPathSideExperienceSymbolData> getSymbolsSideExperienceData(){
			// Returns a copy of the list, so callers cannot change which entries the win holds.
			return new List<WildPathSideExperienceSymbolData> (symbolsSideExperienceData);
		}
	}
}
