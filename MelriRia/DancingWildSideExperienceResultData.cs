using System.Collections.Generic;

namespace MelriRia {
    /// <summary>
    /// A data packet containing info needed to recalculate result sets based on dancing wild side experience.
    /// Used by the clients to animate wild sequences
    /// </summary>
    public sealed class DancingWildSideExperienceResultData : ISideExperienceResultData
    {
        /// <summary>
        /// These are reel indexes that have already been shifted and filtered for this spin. They
        /// still refer to the experience's live list.
        /// </summary>
        public List<int> activeDancingWildsIndexes;

        public bool isInFreeSpins;

        public SideExperienceDataType type
        {
            get { return SideExperienceDataType.DANCINGWILD_DATA; }
        }
    }
}
