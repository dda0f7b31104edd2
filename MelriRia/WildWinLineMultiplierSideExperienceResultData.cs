/*
 * Carries the extra win amount that wild line multipliers added, reported under the
 * WILD_LINE_WIN_MULTIPLIER type.
 */
namespace MelriRia
{
    public class WildWinLineMultiplierSideExperienceResultData : ISideExperienceResultData
    {
        public long WinAmount { get; set; }
        
        public WildWinLineMultiplierSideExperienceResultData(long winAmount)
        {
            WinAmount = winAmount;
        }
        public SideExperienceDataType type {
            get
            {
                return SideExperienceDataType.WILD_LINE_WIN_MULTIPLIER;
            }
        }
    }
}
