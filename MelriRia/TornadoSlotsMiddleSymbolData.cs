/*
 * Per-cell data holding an original symbol identifier and item identifier. It also has a flag for
 * running a sticky transition, false unless given. Its type reports TORNADO_MIDDLE_SYMBOL_DATA so
 * receivers can recognise it.
 */
using UnityEngine;

namespace MelriRia
{
    public class TornadoSlotsMiddleSymbolData : ISideExperienceSymbolData
    {
        public int originalSymbolIdentifier;
        public string originalItemIdentifier;
        public bool shouldRunStickyTransition;

        public TornadoSlotsMiddleSymbolData(int originalSymbolIdentifier, string originalItemIdentifier, bool runStickyTransition = false)
        {
            this.originalItemIdentifier = originalItemIdentifier;
            this.originalSymbolIdentifier = originalSymbolIdentifier;
            shouldRunStickyTransition = runStickyTransition;
        }

        #region ISideExperienceSymbolData implementation

        public SideExperienceDataType type
        {
            get
            {
                return SideExperienceDataType.TORNADO_MIDDLE_SYMBOL_DATA;
            }
        }

        #endregion
    }
}
