/*
 * Result-set marker for Wild Dragon: true when the experience completes before calculation, false
 * for a buildup tease added after calculation.
 */
namespace MelriRia {
    public class WildDragonSideExperienceResultData : ISideExperienceResultData {
        public WildDragonSideExperienceResultData(bool experienceCompleted) {
            ExperienceCompleted = experienceCompleted;
        }

        public bool ExperienceCompleted { get; private set; }
        
        public SideExperienceDataType type {
            get { return SideExperienceDataType.WILD_DRAGON_EXPERIENCE;}
        }
    }
}
