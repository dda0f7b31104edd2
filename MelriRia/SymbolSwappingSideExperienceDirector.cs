using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public class SymbolSwappingSideExperienceDirector : ISideExperienceDirector
	{
		public bool disableSpinEndLines(ISpinResult spinResult)
		{
			return false;
		}

		public void addExperienceDataToWin(ISpinResult spinResult, IWin win)
		{
		}

		//here we return the side experience win data of the six bar to display it as a win.
		// You get here only if the hasExperience function returned true with this side experience
		public IWin getExperienceWinBeforeLineDisplay(ISpinResult spinResult)
		{
			// The grid is scanned in getResultSymbolsList order, which decides the order in which
			// the animation controller processes the symbols.
			List<ResultSymbolData> resultSymbols = spinResult.resultSet.actualSymbolsArray.getResultSymbolsList();
			List<SymbolSwappingSideExperienceSymbolData> swappingSymbols = new List<SymbolSwappingSideExperienceSymbolData>();

			//get a list of all the swpping sideexperiences in the results
			foreach (ResultSymbolData symbol in resultSymbols)
			{
				foreach (ISideExperienceSymbolData sideExperience in symbol.sideExperiences)
				{
					if (sideExperience.type == SideExperienceDataType.SYMBOL_SWAPPING_EXPERIENCE)
					{
						SymbolSwappingSideExperienceSymbolData specificExp = (SymbolSwappingSideExperienceSymbolData)sideExperience;
						swappingSymbols.Add(specificExp);
					}
				}
			}


			// No win is returned when no symbol carries swap data, so nothing is shown for that
			// spin.
			if (swappingSymbols.Count > 0)
			{
				return new SymbolSwappingSideExperienceWin(
					spinResult.sideExperincesWins, 
					swappingSymbols
				);
			}

			return null;
		}
			
		//here we return the wincalculated on the hexidecimal side. If not won, returns null
		public IWin getExperienceWinAfterLines(ISpinResult spinResult)
		{
			return null;
		}

		//get the wins for a spesific position
		public IWin getExperienceWinForPosition(ISpinResult spinResult, SideExperienceWinPosition winPosition)
		{
			return null;
		}
	}
}
