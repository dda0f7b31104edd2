/*
 * Holds the odds for symbol swapping: the chance to trigger and an array of odds per number of
 * symbols to swap. The constructor takes both defaults from the machine settings and makes them
 * current. Parse replaces them from a JSON entry, but only when its type field equals this
 * experience's unique name. Each field is taken independently: a valid chance is kept even when
 * the array is missing or empty. A missing or empty array leaves the current array in place. Array
 * entries are read as floats and truncated to int, so 2.9 becomes 2. Entries of another type
 * change nothing.
 */
using UnityEngine;
using System;

namespace MelriRia
{
    /// <summary>
    /// Odds for the Symbol Swapping Experience
    /// </summary>
    public class SymbolSwappingSideExperienceOdds : ISideExperienceOdds
    {
        /// <summary>
        /// Odds to be triggered once a valid symbol has been selected.
        /// </summary>
        public float symbolSwappingOdds;

        /// <summary>
        /// Odds for each number of symbols to swap.
        /// </summary>
        public int[] oddsPerNumberOfSymbols;

        /// <summary>
        /// Default symbolSwappingOdds that will be used if parsing the internally setted odds fails. 
        /// </summary>
        public float defaultSymbolSwappingOdds;

        /// <summary>
        /// Default odds per count; LoadDefaultOdds makes the current array the same array object as
        /// this one.
        /// </summary>
        public int[] defaultOddsPerNumberOfSymbols;

		public SymbolSwappingSideExperienceOdds (MachineSettings machineSettings)
        {
            defaultSymbolSwappingOdds = machineSettings.data.sideExperiencesConfiguration.symbolSwappingOdds;
            defaultOddsPerNumberOfSymbols = machineSettings.data.sideExperiencesConfiguration.oddsPerNumOfSymbolsToSwap;
			LoadDefaultOdds();
        }

        /// <summary>
        /// Loads the default odds.
        /// </summary>
        private void LoadDefaultOdds()
        {
            symbolSwappingOdds = defaultSymbolSwappingOdds;
            // This shares the default array; Parse later assigns a new array rather than writing
            // into it, so the defaults stay intact.
            oddsPerNumberOfSymbols = defaultOddsPerNumberOfSymbols;
        }

        public void Parse(JSONObject jsonObject)
        {
            
            bool valid = true;
            if (jsonObject.hasFieldOfType("type", JSONObject.Type.STRING)
                && (string.Equals(jsonObject.GetField("type").str, getOddsUniqueName())))
            {
                if (jsonObject.hasFieldOfType("symbolSwappingOdds", JSONObject.Type.NUMBER))
                {
                    symbolSwappingOdds = jsonObject.GetField("symbolSwappingOdds").f;
                }
                else
                {
                    valid = false;                    
                }
                if (jsonObject.hasFieldOfType("oddsPerNumberOfSymbols", JSONObject.Type.ARRAY))
                {
                    JSONObject numberOfSymbolsOddsArray = jsonObject.GetField("oddsPerNumberOfSymbols");
                    if (numberOfSymbolsOddsArray.Count > 0)
                    {
                        int count = numberOfSymbolsOddsArray.Count;
                        // A fresh array sized to the JSON array replaces the previous one instead
                        // of being written into it.
                        oddsPerNumberOfSymbols = new int[count];
                        for (int i = 0; i < count; i++)
                        {
                            oddsPerNumberOfSymbols[i] = (int)numberOfSymbolsOddsArray[i].f;
                        }
                    }
                    else
                    {
                        valid = false;
                    }
                }
                else
                {
                    valid = false;                    
                }
            }
        }


        public string getOddsUniqueName()
        {
            return SideExperienceDataType.SYMBOL_SWAPPING_EXPERIENCE.ToString();
        }

        public SideExperienceDataType getDataType()
        {
            return SideExperienceDataType.SYMBOL_SWAPPING_EXPERIENCE;
        }

        public string getOddsIdentifier()
        {
            return null;
        }
    }
}
