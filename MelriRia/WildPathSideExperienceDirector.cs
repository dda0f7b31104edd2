/*
 * Builds the wild-path win that is shown before paylines. It collects every wild-path entry
 * attached to the result symbols and, if any exist, wraps them in a WildPathSideExperienceWin
 * together with the spin's side-experience win amount. A spin with no such entries produces no
 * win.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia{
	public class WildPathSideExperienceDirector : ISideExperienceDirector
	{
		public WildPathSideExperienceDirector()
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
			List<WildPathSideExperienceSymbolData> symbolsWithData = new List<WildPathSideExperienceSymbolData>();

			foreach (ResultSymbolData symbolData in symbols) {                
				foreach (ISideExperienceSymbolData sideExp in symbolData.sideExperiences) {
					if (sideExp.type == SideExperienceDataType.WILD_PATH_EXPERIENCE) {
						WildPathSideExperienceSymbolData wildMultSideExp =
							(WildPathSideExperienceSymbolData)sideExp;
						symbolsWithData.Add(wildMultSideExp);
					}				
				}            
			}

			if (symbolsWithData.Count > 0) {
				// The win amount comes from the spin result as a whole, not from the collected
				// entries.
				return new WildPathSideExperienceWin (spinResult.sideExperincesWins, symbolsWithData);
			} else {
				return null;
			}

			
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
