/*
 * Builds the wild-multiplier win that is shown before paylines. It gathers every wild-multiplier
 * entry attached to the result symbols. It then takes the shared multiplier and the added win
 * amount from the spin's wild-multiplier result data and wraps all three in a
 * WildMultiplierSideExperienceWin.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia{
	public class WildMultiplierSideExperienceDirector : ISideExperienceDirector
	{      
		public WildMultiplierSideExperienceDirector()
		{
		}
		public bool disableSpinEndLines(ISpinResult spinResult)
		{            
			return false;
		}

		public void addExperienceDataToWin(ISpinResult spinResult, IWin win)
		{
		}

		public IWin getExperienceWinBeforeLineDisplay(ISpinResult spinResult)
		{
			List<ResultSymbolData> symbols = spinResult.resultSet.actualSymbolsArray.getResultSymbolsList ();
			List<WildMultiplierSideExperienceSymbolData> symbolsWithData = new List<WildMultiplierSideExperienceSymbolData>();

			// Both values stay 0 when no wild-multiplier result data is present; a win is still
			// returned in that case, with those zeros and whatever symbol entries were found.
			long sharedMultiplier = 0;
            long winAmount = 0;

			foreach (ResultSymbolData symbolData in symbols) {                
				foreach (ISideExperienceSymbolData sideExp in symbolData.sideExperiences) {
					if (sideExp.type == SideExperienceDataType.WILD_MULTIPLIER_EXPERIENCE) {
						WildMultiplierSideExperienceSymbolData wildMultSideExp =
							(WildMultiplierSideExperienceSymbolData)sideExp;
                        symbolsWithData.Add(wildMultSideExp);
					}				
				}            
			}

		    foreach (ISideExperienceResultData exp in spinResult.resultSet.GetSideExperiencesResultData())
		    {
		        if (exp.type == SideExperienceDataType.WILD_MULTIPLIER_EXPERIENCE)
		        {
		            sharedMultiplier = ((WildMultiplierSideExperienceResultData) exp).sharedMultiplier;
                    winAmount = ((WildMultiplierSideExperienceResultData)exp).addedWinAmount;
                    // Only the first wild-multiplier result entry is used.
                    break;
		        }
		    }
			
			return new WildMultiplierSideExperienceWin (sharedMultiplier, winAmount, symbolsWithData);
		}

		public IWin getExperienceWinAfterLines(ISpinResult spinResult)
		{
			return null;
		}

		public IWin getExperienceWinForPosition(ISpinResult spinResult, SideExperienceWinPosition winPosition)
		{
			return null;
		}
	}
}
