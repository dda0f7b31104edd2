/*
 * Carries one spin's collect and reveal data from the director to the displayer: the symbol
 * entries and the spin-level result data, either of which may be empty or null. It reports a
 * collect and reveal side experience win with an amount of 0. Its generic SideExperienceResultData
 * list always reads null and ignores assignments, so the data is reached only through the two
 * typed properties.
 */
using System.Collections.Generic;

namespace MelriRia
{

	public sealed class SymbolCollectAndRevealSideExperienceWin : IWin, ISideExperienceWin
	{
		public SymbolCollectAndRevealSideExperienceWin (
			List<SymbolCollectAndRevealSideExperienceSymbolData> symbolData, 
			SymbolCollectAndRevealSideExperienceResultData resultData
		)
		{
			symbolSideExperienceData = symbolData;
			sideExperienceResultData = resultData;
		}

		public List<SymbolCollectAndRevealSideExperienceSymbolData> symbolSideExperienceData { get; set; }
		
		public SymbolCollectAndRevealSideExperienceResultData sideExperienceResultData { get; set; }

	    public WIN_TYPE getWinType ()
	    {
	        return WIN_TYPE.SIDE_EXPERIENCE;
	    }
	
	    public long getWinAmount ()
	    {
	        return 0;
	    }
		
		public List<ISideExperienceResultData> SideExperienceResultData 
		{
			get{ return null; }
			set{ }
		}
	
	    public SIDE_WIN_TYPE getSideWinType ()
	    {
	        return SIDE_WIN_TYPE.SYMBOLCOLLECTANDREVEAL_WIN;
	    }
	}
}
