/*
 * Before symbols are generated, reads the odds change chosen for this spin and rewrites the odds
 * of the chosen symbol's stacked dimensions whose height is between 2 and 7. The constructor keeps
 * none of its arguments, and population changes are left as they are.
 */
using System.Collections.Generic;

namespace MelriRia
{
	public class SymbolOddsScatterChangeReelSystem : ISideExperienceReelSystem
	{
		public SymbolOddsScatterChangeReelSystem(string machineTag, MachineSettings machineSettings, ReelSystem reelSystem)
		{
		}

		public void ModifySymbolDimensionsBeforeGeneration (List<SymbolDimensions> symbolDimensions, ResultSymbolData[] results)
		{
			// Only the first result symbol is inspected, so results must have at least one entry.
			ResultSymbolData resultSymbolData = results[0];
			int chosenSymbol = -1;
			int amountOfOddsToChange = -1;
			
			for (int i = 0; i < resultSymbolData.sideExperiences.Count; ++i) {
				if (resultSymbolData.sideExperiences [i].type == SideExperienceDataType.SYMBOL_ODDS_SCATTER_CHANGE)
				{
					chosenSymbol = ((SymbolOddsScatterChangeSideExperienceSymbolData) resultSymbolData.sideExperiences [i]).ChosenSymbol;
					amountOfOddsToChange = ((SymbolOddsScatterChangeSideExperienceSymbolData) resultSymbolData.sideExperiences [i]).OddsIncreaseForSymbol;
					// Only the first matching side experience entry is used.
					break;
				}
			}
			
			// -1 means no matching entry was found, and then the dimensions are left untouched.
			if (chosenSymbol != -1)
			{
				for (int i = 0; i < symbolDimensions.Count; ++i)
				{
					bool isHeightValid = (symbolDimensions[i].height >= 2) && 
										 (symbolDimensions[i].height <= 7);
					bool isChosenSymbol = (symbolDimensions[i].symbolIdentifier == (OddsData.SYMBOLS)chosenSymbol);
					
					if (isChosenSymbol && symbolDimensions[i].isStack)
					{
						if (isHeightValid)
						{
							// Integer division by 10: an increase of 35 sets the odds to 3, and
							// any value below 10 sets them to 0.
							symbolDimensions[i].odds = ( amountOfOddsToChange / 10 );
						}
					}
				}
			}
		}

		public void ModifyPopulationBeforeResultPopulation (int reelIndex, List<Symbol> reelSymbolList, MachineSettings machineSettings)
		{
		}
	}
}
