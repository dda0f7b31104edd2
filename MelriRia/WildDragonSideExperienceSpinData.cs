/*
 * Symbol data carrying only the WILD_DRAGON_EXPERIENCE type tag; it has no fields and an empty
 * constructor.
 */
namespace MelriRia {
    public class WildDragonSideExperienceSpinData : ISideExperienceSymbolData {
        
        public WildDragonSideExperienceSpinData() {
        }

        public SideExperienceDataType type {
            get { return SideExperienceDataType.WILD_DRAGON_EXPERIENCE; }
        }

	}
}
