/*
 * Overrides symbol odds before reel generation, using population data carried in a result symbol's
 * side experiences.
 */
using UnityEngine;
using System.Collections.Generic;
using MelriRia;

namespace MelriRia
{
	public class SymbolPopulationOddsReelSystem : ISideExperienceReelSystem
	{
		public SymbolPopulationOddsReelSystem()
		{
		}

		public void ModifySymbolDimensionsBeforeGeneration(List<SymbolDimensions> symbolDimensions, ResultSymbolData[] results){
			// Only the first result symbol is checked, and the break means only its first
			// population entry is used; dimensions whose identifier is not listed keep their odds.
			ResultSymbolData resultSymbolData = results[0];
			foreach(ISideExperienceSymbolData symbol_data in resultSymbolData.sideExperiences){
				if(symbol_data.type == SideExperienceDataType.SYMBOL_POPULATION_ODDS_DATA){
					// Get the population data
					SymbolPopulationOddsSymbolData item_data = (SymbolPopulationOddsSymbolData)symbol_data;

					List<string> item_keys = new List<string> (item_data.SymbolsIdentifiersList);
					for(int i = 0; i < symbolDimensions.Count; i++){
						if (item_keys.Contains(symbolDimensions[i].itemIdentifier)) {
							// An identifier listed more than once takes the odds of its first
							// entry.
							symbolDimensions[i].odds = item_data.getPopulationOdds(symbolDimensions[i].itemIdentifier);	// Override item odds by side experience item odds
						}						
					}
					break;
				}
			}
		}
		public void ModifyPopulationBeforeResultPopulation(int reelIndex, List<Symbol> reelSymbolList, MachineSettings machineSettings){
		}
	}
}
