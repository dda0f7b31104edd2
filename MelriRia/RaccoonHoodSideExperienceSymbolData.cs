/*
 * Per-symbol side data attached to a ResultSymbolData when a raccoon variant changes it. The outer
 * record carries the variant tag and one payload. Sword and arrows payloads keep the original and
 * new ids plus a reference to the changed cell, which lets the after-calculation step write the
 * originals back. Arrows add the half the symbol came from and the wild flag. The hammer payload
 * keeps only the symbol the cell was spun with before it was reset to the previous spin's symbol.
 */
namespace MelriRia
{
    public sealed class RaccoonHoodSideExperienceSymbolData : ISideExperienceSymbolData
    {
        public interface IRaccoonExperienceSymbolData
        {
            RaccoonHoodSideExperience.RaccoonExperienceType ExperienceType { get; }
        }

        /// <summary>
        /// Created just before the cell is overwritten, so the Orig values are the cell's ids
        /// before the swap.
        /// </summary>
        public class LuckySwordSymbolResultData : IRaccoonExperienceSymbolData
        {
            public LuckySwordSymbolResultData(int newSymbolId, int origSymbolId, string newItemId, string origItemId, ResultSymbolData resultSymbolData)
            {
                NewSymbolId = newSymbolId;
                OrigSymbolId = origSymbolId;
                NewItemId = newItemId;
                OrigItemId = origItemId;
                SymbolData = resultSymbolData;
            }
            public RaccoonHoodSideExperience.RaccoonExperienceType ExperienceType
            { get { return RaccoonHoodSideExperience.RaccoonExperienceType.LuckySword; } }
            public int NewSymbolId { get; private set; }
            public int OrigSymbolId { get; private set; }
            public string NewItemId { get; private set; }
            public string OrigItemId { get; private set; }
            /// <summary>
            /// A live reference to the cell, not a copy of its ids; writing through it changes the
            /// result set.
            /// </summary>
            public ResultSymbolData SymbolData { get; set; }
        }

        /// <summary>
        /// Also used by wild arrows, so ExperienceType stays LuckyArrows and HasWildExperience is
        /// the only difference.
        /// </summary>
        public class LuckyArrowsSymbolResultData : IRaccoonExperienceSymbolData
        {
            public LuckyArrowsSymbolResultData(int newSymbolId, int origSymbolId, string newItemId, string origItemId, ResultSymbolData resultSymbolData, 
                RaccoonHoodSideExperience.RaccoonArrowsShot direction, bool hasWildExperience)
            {
                NewSymbolId = newSymbolId;
                OrigSymbolId = origSymbolId;
                NewItemId = newItemId;
                OrigItemId = origItemId;
                SymbolData = resultSymbolData;
                Direction = direction;
                HasWildExperience = hasWildExperience;
            }
            public RaccoonHoodSideExperience.RaccoonExperienceType ExperienceType
            { get { return RaccoonHoodSideExperience.RaccoonExperienceType.LuckyArrows; } }
            public int NewSymbolId { get; private set; }
            public int OrigSymbolId { get; private set; }
            public string NewItemId { get; private set; }
            public string OrigItemId { get; private set; }
            public bool HasWildExperience { get; set; }
            public ResultSymbolData SymbolData { get; set; }
            /// <summary>
            /// Left or Right according to which half of the grid the cell was picked from.
            /// </summary>
            public RaccoonHoodSideExperience.RaccoonArrowsShot Direction { get; set; }
        }

        /// <summary>
        /// Holds the symbol the cell was spun with on this spin, while the cell itself shows the
        /// previous spin's symbol.
        /// </summary>
        public class LuckyHammerSymbolResultData : IRaccoonExperienceSymbolData
        {
            public LuckyHammerSymbolResultData(string newItemIdentifier, int newSymboldentifier)
            {
                NewItemId = newItemIdentifier;
                NewSymbolId = newSymboldentifier;
            }
            public string NewItemId { get; private set; }
            public int NewSymbolId { get; private set; }
            public RaccoonHoodSideExperience.RaccoonExperienceType ExperienceType
            { get { return RaccoonHoodSideExperience.RaccoonExperienceType.LuckyHammer; } }
        }

        /// <summary>
        /// The tag passed here is what after-calculation filters on, and it decides which payload
        /// type the cast expects.
        /// </summary>
        public RaccoonHoodSideExperienceSymbolData(RaccoonHoodSideExperience.RaccoonExperienceType raccoonExperienceType,
            IRaccoonExperienceSymbolData data)
        {
            RaccoonExperienceDataType = raccoonExperienceType;
            Data = data;
        }

        public SideExperienceDataType type
        {
            get { return SideExperienceDataType.RACCOONHOOD_DATA; }
        }

        public RaccoonHoodSideExperience.RaccoonExperienceType RaccoonExperienceDataType { get; private set; }

        public IRaccoonExperienceSymbolData Data { get; set; }

        public Symbol Symbol
        {
            get; set;
        }
        public Reel Reel { get; set; }
    }
}
