/*
 * Keeps the weights for the wild multiplier side experience and lets a server JSON config override
 * them. The constructor stores the given array as the defaults and exposes a fresh copy as
 * m_WildMultiplierWeights. Parse overwrites weights in that copy by position. When the config
 * names this experience but has no weight array, Parse logs an error and reloads a copy of the
 * defaults.
 */
using System;
using System.Collections.Generic;

namespace MelriRia {
    /*
	* SidexPerience: Wild Multiplier
	* 
	* This Class saves/parse the configuration sent from the server for Wild Odds
	*/
    public class WildMultiplierSideExperienceOdds : ISideExperienceOdds
    {
        public WildMultiplierSideExperienceOdds(WeightedValue[] m_WildMultiplierWeights)
        {
            // The defaults must be stored before LoadDefaultOdds runs, because it reads their
            // length and entries.
            m_OriginalWildMultiplierWeights = m_WildMultiplierWeights;

            LoadDefaultOdds();
        }

        public WeightedValue[] m_WildMultiplierWeights {get; private set;}

        private WeightedValue[] m_OriginalWildMultiplierWeights;

        public void Parse(JSONObject jsonObject)
        {
            bool success = true;
            // A missing type, or one naming another experience, is skipped quietly: success stays
            // true and the current weights are kept.
            if (jsonObject.hasFieldOfType("type", JSONObject.Type.STRING) && string.Equals(jsonObject.GetField("type").str, getOddsUniqueName()))
            {
                if (jsonObject.hasFieldOfType("weightedValues", JSONObject.Type.ARRAY))
                {
                    List<JSONObject> valuesArray = jsonObject.GetField("weightedValues").list;
                    for (int i = 0; i < valuesArray.Count; i++)
                    {
                        // Weights are matched by index and values are never changed, so with 3
                        // defaults and 5 JSON numbers only indices 0 to 2 update. The int cast
                        // truncates, so 2.9 becomes 2.
                        if (i < m_WildMultiplierWeights.Length)
                        {
                            JSONObject jsonObj = valuesArray[i];
                            m_WildMultiplierWeights[i].weight = (int)jsonObj.n;
                        }
                    }
                }
                else
                {
                    success = false;
                }
            }
            if (!success)
            {
                LogManager.sharedManager.LogError("Could Not Parse Wild Multiplier Odds!");
                LoadDefaultOdds();
            }
        }

        private void LoadDefaultOdds()
        {
            // Building new entries keeps Parse's edits off the defaults, so a reload restores the
            // original weights.
            var newWeightedValueArray = new WeightedValue[m_OriginalWildMultiplierWeights.Length];
            for (var i = 0; i < newWeightedValueArray.Length; i++)
            {
                var weightedValue = new WeightedValue();
                weightedValue.value = m_OriginalWildMultiplierWeights[i].value;
                weightedValue.weight = m_OriginalWildMultiplierWeights[i].weight;

                newWeightedValueArray[i] = weightedValue;
            }
            m_WildMultiplierWeights = newWeightedValueArray;    
        }
        
        public string getOddsUniqueName()
        {
            return SideExperienceDataType.WILD_MULTIPLIER_EXPERIENCE.ToString();
        }

        public SideExperienceDataType getDataType()
        {
            return SideExperienceDataType.WILD_MULTIPLIER_EXPERIENCE;
        }

        public string getOddsIdentifier()
        {
            return null;
        }
    }
}
