/*
 * Per-symbol data for the wild dragon side experience. It records the symbol's original item and
 * symbol identifiers; the constructor leaves symbol unset, so it is assigned directly afterward.
 */
namespace MelriRia  {
    public class WildDragonSideExperienceSymbolData : ISideExperienceSymbolData {

        public string origItemIdentifier;
        public int origSymbolIdentifier;
        public Symbol symbol;


        public WildDragonSideExperienceSymbolData(string origItemIdentifier, int origSymbolIdentifier) {
            this.origItemIdentifier = origItemIdentifier;
            this.origSymbolIdentifier = origSymbolIdentifier;
        }

        public SideExperienceDataType type {
            get
            {
                return SideExperienceDataType.WILD_DRAGON_EXPERIENCE;
            }
        }
    }
}
