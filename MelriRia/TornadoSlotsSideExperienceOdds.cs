/*
 * An odds parser whose only behaviour is choosing the identifier. getOddsIdentifier returns
 * TORNADO_FOLLOW_UP_ODDS while useEnforceOdds is set and enforeOddsID is non-empty, and null
 * otherwise. Parse reads nothing, and the unique name is empty.
 */
namespace MelriRia {
	public class TornadoSlotsSideExperienceOdds : ISideExperienceOdds {
		
		public bool useEnforceOdds;
		public string enforeOddsID = "TORNADO_FOLLOW_UP_ODDS";
		
		public TornadoSlotsSideExperienceOdds () {
		}
		
		public void Parse (JSONObject jsonObject) {
		}
		
		public string getOddsUniqueName() {
			return string.Empty;
		}
		
		public SideExperienceDataType getDataType() {
			return SideExperienceDataType.TORNADO_EXPERIENCE_DATA;
		}

        public string getOddsIdentifier() {
            if (useEnforceOdds && !string.IsNullOrEmpty(enforeOddsID)) {
                return enforeOddsID;
            }
            return null;
        }
	
	}
}
