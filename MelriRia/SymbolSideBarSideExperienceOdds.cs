/*
 * Holds the side bar goal and the bet modifier used to size rewards. The constructor loads both
 * from the side bar configuration. Parse may then replace them from a JSON odds entry, but only
 * when the entry's type equals this experience's unique name. An entry of another type, or one
 * without a string type, leaves the values as they were. If a matching entry lacks either number,
 * an error is logged and both values go back to the configuration defaults. This also discards a
 * value that did parse. The goal is read as a float and truncated to an integer, so 12.7 becomes
 * 12.
 */
using UnityEngine;
using System;

namespace MelriRia
{
	public class SymbolSideBarSideExperienceOdds : ISideExperienceOdds, ISideExperienceOddsDebug
	{     
        SymbolSideBarConfiguration symbolSideBarConfiguration;

		public SymbolSideBarSideExperienceOdds (SymbolSideBarConfiguration symbolSideBarConfiguration)
        {   
            this.symbolSideBarConfiguration = symbolSideBarConfiguration;
			LoadDefaultOdds();
        }	

        public int goal{ get; private set; }
      
        public float totalBetModifier{ get; private set;}
         

		float originalTotalBetModifier;

        private void LoadDefaultOdds()
        {
            goal = symbolSideBarConfiguration.goal;
			totalBetModifier = symbolSideBarConfiguration.totalBetModifier;
			originalTotalBetModifier = totalBetModifier;
        }

		public void Parse(JSONObject jsonObject)
        {            
			bool valid = true;

			if (jsonObject.hasFieldOfType("type", JSONObject.Type.STRING) && 			
			    (string.Equals(jsonObject.GetField("type").str, getOddsUniqueName())))
            {
				if (jsonObject.hasFieldOfType("goal", JSONObject.Type.NUMBER))
                {
					goal = (int)jsonObject.GetField("goal").n;
                }
                else
                {
                    valid = false;
                }

				if (jsonObject.hasFieldOfType("totalBetModifier", JSONObject.Type.NUMBER))
                {
					totalBetModifier = jsonObject.GetField("totalBetModifier").f;
                }
                else
                {
                     valid = false;                    
                }
            }
            if (!valid)
            {
				LogManager.sharedManager.LogError("Could Not Parse Puzzle Odds!");
                LoadDefaultOdds();
            }
			originalTotalBetModifier = totalBetModifier;
        }

        public string getOddsUniqueName()
        {            
            return SideExperienceDataType.SYMBOL_SIDE_BAR_EXPERIENCE.ToString();
        }

        public SideExperienceDataType getDataType()
        {
            return SideExperienceDataType.SYMBOL_SIDE_BAR_EXPERIENCE;
        }

        public string getOddsIdentifier()
        {
            return null;
        }
    }
}
