/*
 * Carries the collected symbol entries and result data for one scatter-to-sticky-wild event to the
 * displayer. It reports the SIDE_EXPERIENCE win type and the SCATTER_TO_STICKY_WILD side type.
 * getWinAmount always returns zero, so the win adds nothing to the payout.
 */
using System.Collections.Generic;

namespace MelriRia
{
    public class ScatterToStickyWildSideExperienceWin : ISideExperienceWin, IWin
    {
        private long winAmount;
        private List<ScatterToStickyWildSideExperienceSymbolData> symbolsSideExperienceData;
        private ScatterToStickyWildSideExperienceResultData resultData;

        public ScatterToStickyWildSideExperienceWin(List<ScatterToStickyWildSideExperienceSymbolData> symbolsSideExperienceData, ScatterToStickyWildSideExperienceResultData resultData)
        {
            this.symbolsSideExperienceData = symbolsSideExperienceData;
            this.resultData = resultData;
        }

        public WIN_TYPE getWinType()
        {
            return WIN_TYPE.SIDE_EXPERIENCE;
        }

        public long getWinAmount()
        {
            return 0L;
        }

        public List<ISideExperienceResultData> SideExperienceResultData { get; set; }

        public List<ScatterToStickyWildSideExperienceSymbolData> getSymbolsSideExperienceData()
        {
            // Returns a new list on each call, so callers can add or remove items without touching
            // the win's list. The entry objects themselves are shared.
            return new List<ScatterToStickyWildSideExperienceSymbolData>(symbolsSideExperienceData);
        }

        public ScatterToStickyWildSideExperienceResultData getResultData()
        {
            return resultData;
        }

        public SIDE_WIN_TYPE getSideWinType()
        {
            return SIDE_WIN_TYPE.SCATTER_TO_STICKY_WILD;
        }
    }
}
