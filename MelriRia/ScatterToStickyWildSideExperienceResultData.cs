/*
 * Result data for scatter-to-sticky-wild spins. isLastFreeSpin tells the displayer to hand its
 * stored wilds to their reels. The type is always SCATTER_TO_STICKY_WILD.
 */
namespace MelriRia
{
    public class ScatterToStickyWildSideExperienceResultData : ISideExperienceResultData
    {
        public bool isLastFreeSpin;

        public ScatterToStickyWildSideExperienceResultData() { }

        public SideExperienceDataType type
        {
            get
            {
                return SideExperienceDataType.SCATTER_TO_STICKY_WILD;
            }
        }
    }
}
