/*
 * Odds handler for the sticky-symbols experience that holds no odds: parsing, debug and reset
 * calls do nothing, both name lookups return null, and only the data type is reported.
 */
using UnityEngine;

namespace MelriRia{
	public class StickySymbolsSideExperienceOdds : ISideExperienceOdds,ISideExperienceOddsDebug
	{
		public StickySymbolsSideExperienceOdds(){}

		void LoadDefaultOdds(){

		}
		public void Parse (JSONObject jsonObject){
		
		}

		public void SetOddsToDebug(){
		
		}

		public void ResetOddsToOriginal(){
		
		}

		public string getOddsUniqueName(){
			return null;
		}
		
		public SideExperienceDataType getDataType(){
			return SideExperienceDataType.STICKY_SYMBOLS_EXPERIENCE;
		}
		public string getOddsIdentifier(){
			return null;
		}
	}
}
