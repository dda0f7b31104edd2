/*
 * Marks a symbol for the bar feature. The composite experience adds it with shouldAnimate true to
 * each collected NORMAL_4 symbol. WildTunesSideExperience adds it with false, plus
 * isSymbolStickyWild and the original identifiers, when it overwrites a symbol with WILD.
 */
namespace MelriRia
{
    public class WildTunesCompositeSideExperienceSymbolData : ISideExperienceSymbolData
    {
        public bool shouldAnimate;
        public Symbol symbol;
        public bool isSymbolStickyWild;
        public string originalItemIdentifier;
        public int originalSymbolIdentifier;

        public WildTunesCompositeSideExperienceSymbolData(bool shouldAnimateSymbolCollect)
        {
            shouldAnimate = shouldAnimateSymbolCollect;
        }

        public SideExperienceDataType type
        {
            get
            {
                return SideExperienceDataType.WILD_TUNES_EXPERIENCE;
            }
        }
    }
}
