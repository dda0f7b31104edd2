/*
 * Result and per-symbol data types for the expanded wild side experience, and both report
 * EXPANDED_WILD_EXPERIENCE as their type. The symbol data keeps a symbol's original identifiers,
 * its column and whether it sits in the middle. Its reel and symbol are filled in after
 * construction.
 */
using System.Collections;

namespace MelriRia
{
    public class WildExpandedSideExperienceResultData : ISideExperienceResultData
    {

        public bool ExperienceCompleted { get; private set;}

        public WildExpandedSideExperienceResultData()
        {
            // Each new result starts with its own empty column list.
            m_ColumnsToChange = new ArrayList();
        }

        public SideExperienceDataType type {
            get
            {
                return SideExperienceDataType.EXPANDED_WILD_EXPERIENCE;
            }
        }

        private ArrayList m_ColumnsToChange;
    }

    public class WildExpandedSideExperienceSymbolData : ISideExperienceSymbolData
    {
        public string origItemIdentifier;
        public int origSymbolIdentifier;
        public bool isInTheMiddle;
        public Reel reel { get; set; }
        public Symbol symbol;
        public int column;

        public WildExpandedSideExperienceSymbolData(string origItemIdentifier, int origSymbolIdentifier, bool isInTheMiddle, int column)
        {
            this.origItemIdentifier = origItemIdentifier;
            this.origSymbolIdentifier = origSymbolIdentifier;
            this.isInTheMiddle = isInTheMiddle;
            this.column = column;
        }

        public SideExperienceDataType type
        {
            get
            {
                return SideExperienceDataType.EXPANDED_WILD_EXPERIENCE;
            }
        }
    }
}
