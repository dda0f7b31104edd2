/*
 * Carries the result of a wild-multiplier spin from the director to the displayer: the shared
 * multiplier, the added win amount and the per-symbol wild-multiplier entries. Its win type and
 * side-win type are fixed, and the displayer checks both before casting.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia{
	public class WildMultiplierSideExperienceWin : IWin, ISideExperienceWin
	{        
		private long winAmount;
		public long sharedMultiplier;
		private List<WildMultiplierSideExperienceSymbolData> symbolsSideExperienceData;
	    private List<ISideExperienceResultData> _sideExperienceResultData;


		public WildMultiplierSideExperienceWin(long sharedMultiplier, long winAmount,
			List<WildMultiplierSideExperienceSymbolData> symbolsSideExperienceData)
		{
		    this.sharedMultiplier = sharedMultiplier;
			this.winAmount = winAmount;
			this.symbolsSideExperienceData = symbolsSideExperienceData;
		}

		public SIDE_WIN_TYPE getSideWinType() {
			return SIDE_WIN_TYPE.MULTIPLIER_WILDS_WIN;
		}

		public WIN_TYPE getWinType()
		{
			return WIN_TYPE.SIDE_EXPERIENCE;
		}

		public long getWinAmount ()
		{
			return winAmount;
		}

	    public List<ISideExperienceResultData> SideExperienceResultData
	    {
	        get { return _sideExperienceResultData; }
            set { _sideExperienceResultData = value; }
	    }

		public List<WildMultiplierSideExperienceSymbolData> getSymbolsSideExperienceData(){
			// Returns a copy of the list, so callers can add or remove entries without changing
			// the win's own list; the entries themselves are shared.
			return new List<WildMultiplierSideExperienceSymbolData> (symbolsSideExperienceData);
		}
	}
}
