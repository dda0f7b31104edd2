/*
 * Marker added to the centre symbol when the reward-on-trigger experience starts, tagged
 * REWARD_ON_TRIGGER. Its Reel and Symbol start null, and nothing here sets them.
 */
using UnityEngine;
using SimpleJSON;

namespace MelriRia
{
    public class RewardOnTriggerSideExperienceSymbolData : ISideExperienceSymbolData
    {
        #region ISideExperienceSymbolData implementation

        public RewardOnTriggerSideExperienceSymbolData()
        { }

        public Reel Reel { get; set; }
        public Symbol Symbol { get; set; }

        public SideExperienceDataType type
        {
            get
            {
                return SideExperienceDataType.REWARD_ON_TRIGGER;
            }
        }
        #endregion
    }
}
