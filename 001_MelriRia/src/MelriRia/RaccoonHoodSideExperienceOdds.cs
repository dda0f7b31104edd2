using MelriRia;

namespace MelriRia
{
    /// <summary>
    /// Shared odds selector; an empty OddsIdentifier means no hammer odds are in use.
    /// </summary>
    public class RaccoonhoodSideExperienceOdds : ISideExperienceOdds
    {
        public string OddsIdentifier { get; set; }

        public void Parse(JSONObject jsonObject)
        {
        }

        public string getOddsUniqueName()
        {
            return SideExperienceDataType.RACCOONHOOD_DATA.ToString();
        }

        /// <summary>
        /// This returns CONSECUTIVE_WINS, while getOddsUniqueName returns RACCOONHOOD_DATA.
        /// </summary>
        public SideExperienceDataType getDataType()
        {
            return SideExperienceDataType.CONSECUTIVE_WINS;
        }

        public string getOddsIdentifier()
        {
            return OddsIdentifier;
        }
    }
}
