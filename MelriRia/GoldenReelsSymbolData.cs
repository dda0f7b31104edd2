/*
 * Golden-reels tag on a triggering symbol; ReelGoldenReels fills in its on-screen symbol and reel.
 */
namespace MelriRia
{
    public class GoldenReelsSymbolData : ISideExperienceSymbolData
    {
        public Symbol symbol;
        public Reel reel;

        public SideExperienceDataType type
        {
            get { return SideExperienceDataType.GOLDEN_REELS_DATA; }
        }
    }
}
