/*
 * Builds the genie win for a spin from the per-cell records attached while the result set was
 * modified. getExperienceWinBeforeLineDisplay scans each symbol's side-experience list. It keeps
 * all genie records for the animation and, separately, the ones flagged as changed. It returns a
 * GenieSideExperienceWin only if at least one cell was changed; the other hooks return null or
 * false.
 */
using System.Collections.Generic;
using UnityEngine;


namespace MelriRia{
	public class GenieSideExperienceDirector: ISideExperienceDirector{

		public bool disableSpinEndLines(ISpinResult spinResult)
		{
			return false;
		}

		public GenieSideExperienceDirector(){}

		public IWin getExperienceWinBeforeLineDisplay(ISpinResult spinResult)
		{
			List<ResultSymbolData> resultSymbols = spinResult.resultSet.actualSymbolsArray.getResultSymbolsList();
			List<GenieSideExperienceSymbolData> genieSideExperienceSymbolData = new List<GenieSideExperienceSymbolData>();
			List<GenieSideExperienceSymbolData> allGenieSideExperienceSymbolData = new List<GenieSideExperienceSymbolData>();
			foreach(ResultSymbolData result in resultSymbols)
			{
				foreach(ISideExperienceSymbolData symbolData in result.sideExperiences)
				{
					if (symbolData.type == SideExperienceDataType.GENIE_SIDE_EXPERIENCE)
					{
						GenieSideExperienceSymbolData genieSymbolData = (GenieSideExperienceSymbolData)symbolData;
						allGenieSideExperienceSymbolData.Add(genieSymbolData);
						// Unchanged cells still carry a record, so this flag separates replaced
						// cells from cells that are merely affected.
						if (genieSymbolData.IsNeedsToBeChanged)
						{
							genieSideExperienceSymbolData.Add(genieSymbolData);
						}
					}
				}	
			}

			if (genieSideExperienceSymbolData.Count > 0)
			{
				// The win amount is the spin result's side-experience total, not a sum over the
				// changed cells.
				return new GenieSideExperienceWin(spinResult.sideExperincesWins, genieSideExperienceSymbolData, allGenieSideExperienceSymbolData);
			}

			return null;
		}

		public IWin getExperienceWinAfterLines(ISpinResult spinResult)
		{
			return null;
		}

		public void addExperienceDataToWin(ISpinResult spinResult ,IWin win)
		{ 
		}

		public IWin getExperienceWinForPosition(ISpinResult spinResult,SideExperienceWinPosition winPosition)
		{
			return null;
		}
	}
}
