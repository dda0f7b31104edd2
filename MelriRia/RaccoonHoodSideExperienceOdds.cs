/*
 * Shared odds object whose identifier the hammer sets to "HammerOdds" during follow-up spins and
 * clears afterwards. Parse reads nothing, and the unique name is the RACCOONHOOD_DATA enum name.
 */
using MelriRia;

namespace MelriRia
{
    public class RaccoonhoodSideExperienceOdds : ISideExperienceOdds
    {
        /// <summary>
        /// Null until the hammer first sets it.
        /// </summary>
        public string OddsIdentifier { get; set; }

        public void Parse(JSONObject jsonObject)
        {
        }

        public string getOddsUniqueName()
        {
            return SideExperienceDataType.RACCOONHOOD_DATA.ToString();
        }

        /// <summary>
        /// This returns RACCOONHOOD_DATA, matching getOddsUniqueName.
        /// </summary>
        public SideExperienceDataType getDataType()
        {
            return SideExperienceDataType.RACCOONHOOD_DATA;
        }

        public string getOddsIdentifier()
        {
            return OddsIdentifier;
        }
    }
}
