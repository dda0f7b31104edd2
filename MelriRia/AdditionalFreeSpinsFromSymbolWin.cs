/*
 * Holds the per-symbol data found on one spin for the additional-free-spins-from-symbol
 * experience. It reports itself as a side-experience win of that side type and always has a win
 * amount of 0. It returns its stored list itself, not a copy.
 */
using System.Collections.Generic;

namespace MelriRia
{
    public class AdditionalFreeSpinsFromSymbolWin : IWin, ISideExperienceWin
    {
        List<AdditionalFreeSpinsSymbolDataSideExperience> m_symbolsSideExperienceData;

        public AdditionalFreeSpinsFromSymbolWin(List<AdditionalFreeSpinsSymbolDataSideExperience> symbolsSideExperienceData)
        {
            m_symbolsSideExperienceData = symbolsSideExperienceData;
        }

        public WIN_TYPE getWinType()
        {
            return WIN_TYPE.SIDE_EXPERIENCE;
        }

        public long getWinAmount()
        {
            return 0;
        }

        public List<ISideExperienceResultData> SideExperienceResultData { get; set; }

        public SIDE_WIN_TYPE getSideWinType()
        {
            return SIDE_WIN_TYPE.ADDITIONAL_FREE_SPINS_FROM_SYMBOL_WIN;
        }

        public List<AdditionalFreeSpinsSymbolDataSideExperience> getSymbolsSideExperienceData()
        {
            return m_symbolsSideExperienceData;
        }
    }
}
