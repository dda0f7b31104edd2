/*
 * Result and per-symbol data for the wild multiplier side experience. The result carries a shared
 * multiplier and the win amount it added. The symbol data is built empty, and its original
 * identifiers, symbol, reel and multiplier are then assigned field by field.
 */
namespace MelriRia {
    public class WildMultiplierSideExperienceResultData : ISideExperienceResultData
    {

        public long addedWinAmount;
        public long sharedMultiplier;

        public bool ExperienceCompleted { get; private set;}

        /// <summary>
        /// The parameters come multiplier first, then added win, which is the reverse of the field
        /// declarations.
        /// </summary>
        public WildMultiplierSideExperienceResultData(long sharedMultiplier, long addedWinAmount)
        {
            this.addedWinAmount = addedWinAmount;
            this.sharedMultiplier = sharedMultiplier;
        }

        public SideExperienceDataType type {
            get
            {
                return SideExperienceDataType.WILD_MULTIPLIER_EXPERIENCE;
            }
        }
    }

    public class WildMultiplierSideExperienceSymbolData : ISideExperienceSymbolData
    {

        public string origItemIdentifier;
        public int origSymbolIdentifier;
        public Symbol symbol;
        public Reel reelObject;
        public long multiplier; 

        public WildMultiplierSideExperienceSymbolData()
        {} 

        public SideExperienceDataType type {
            get
            {
                return SideExperienceDataType.WILD_MULTIPLIER_EXPERIENCE;
            }
        }
    }
}
