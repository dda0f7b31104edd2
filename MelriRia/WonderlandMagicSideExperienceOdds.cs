/*
 * Holds the odds table identifier that the Wonderland side experience changes between spins. The
 * JSON payload is ignored, and the unique name and data type both come from the
 * WONDERLAND_MAGIC_EXPERIENCE enum value.
 */
namespace MelriRia
{
    using UnityEngine;

    public class WonderlandMagicSideExperienceOdds : ISideExperienceOdds
    {
        #region Members
        /// <summary>
        /// This is null until it is first assigned, and it is set back to string.Empty when the
        /// feature ends.
        /// </summary>
        public string m_Oddsidentifier{get;set;}
        #endregion

        #region Constructor
        public WonderlandMagicSideExperienceOdds()
        {

        }
        #endregion
        #region Methods
        public void Parse(JSONObject jsonObject)
        {
        }
        #endregion

        #region ISideExperienceOdds Implementation

        public string getOddsUniqueName() { return SideExperienceDataType.WONDERLAND_MAGIC_EXPERIENCE.ToString(); }

        public SideExperienceDataType getDataType(){ return SideExperienceDataType.WONDERLAND_MAGIC_EXPERIENCE;}
        public string getOddsIdentifier() { return m_Oddsidentifier; }
      
        #endregion
    }

}
