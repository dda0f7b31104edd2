/*
 * Read-only packet holding cascade patterns and a flag. The setters are private, so both values
 * are fixed once the constructor runs, and the packet type is DRAGON_CHILI.
 */
using System.Collections.Generic;

namespace MelriRia
{
    public class DragonChiliSideExperienceData : ISideExperienceResultData
    {
        public DragonChiliSideExperienceData(List<List<CascadePatternExtension.CascadePoint>> cascadePatterns, bool useBigDragon)
        {
            this.cascadePatterns = cascadePatterns;
            this.useBigDragon = useBigDragon;
        }

        public List<List<CascadePatternExtension.CascadePoint>> cascadePatterns { get; private set; }
        public bool useBigDragon { get; private set; }

        public SideExperienceDataType type
        {
            get { return SideExperienceDataType.DRAGON_CHILI; }
        }
    }
}
