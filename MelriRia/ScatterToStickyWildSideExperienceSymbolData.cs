/*
 * Per-symbol entry that the director collects by its fixed SCATTER_TO_STICKY_WILD type. The
 * displayer reads shouldTurnWild, symbol's position and reelObject to place wilds and assign them
 * to reels. The director and displayer never read the other fields.
 */
namespace MelriRia
{
    public class ScatterToStickyWildSideExperienceSymbolData : ISideExperienceSymbolData
    {
        public Reel reelObject;
        public Symbol symbol;
        public bool shouldTurnWild;
        public string originalItemIdentifier;
        public int originalSymbolIdentifier;
        public bool isWildButShouldLookNormal;

        public ScatterToStickyWildSideExperienceSymbolData() { }

        public SideExperienceDataType type
        {
            get
            {
                return SideExperienceDataType.SCATTER_TO_STICKY_WILD;
            }
        }
    }
}
