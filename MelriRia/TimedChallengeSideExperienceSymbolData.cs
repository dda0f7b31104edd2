/*
 * Marker attached to each grid cell that counted toward a collect-symbol challenge; its symbol
 * field is not set here.
 */
using UnityEngine;
namespace MelriRia
{
    public class TimedChallengeSideExperienceSymbolData : ISideExperienceSymbolData
    {

        public Symbol symbol;
        #region ISideExperienceSymbolData implementation

        public SideExperienceDataType type
        {
            get
            {
                return SideExperienceDataType.TIMED_CHALLENGE_DATA;
            }
        }

        #endregion
    }

}
