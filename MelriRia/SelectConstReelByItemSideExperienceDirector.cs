/*
 * Turns the logic side's markers into wins for the displayer. Before line display it gathers every
 * SELECT_CONST_REEL symbol data from all result symbols into one win, or returns null when there
 * is none. After scatter display it returns a win with an empty symbol list when the last matching
 * result data has its flag set. That empty win lets the displayer bring the bar on screen with
 * nothing to animate.
 */
namespace MelriRia
{
    /// <summary>
    /// Select const reel by item side experience director.
    /// </summary>
    public class SelectConstReelByItemSideExperienceDirector: ISideExperienceDirector
    {
        public bool disableSpinEndLines(ISpinResult spinResult)
        {
            return false;
        }

        public IWin getExperienceWinBeforeLineDisplay(ISpinResult spinResult)
        {
            System.Collections.Generic.List<ResultSymbolData> symbolList = spinResult.resultSet.actualSymbolsArray.getResultSymbolsList();
			System.Collections.Generic.List<SelectConstReelByItemSideExperienceSymbolData> symbolDataList = new System.Collections.Generic.List<SelectConstReelByItemSideExperienceSymbolData>();
            foreach (ResultSymbolData resultSymbol in symbolList)
            {
                foreach (ISideExperienceSymbolData symbolSideExperience in resultSymbol.sideExperiences)
                {
					if (symbolSideExperience.type == SideExperienceDataType.SELECT_CONST_REEL)
                    {
						// Any data of this type is assumed to be this class; another class
						// reporting the same type would make the cast throw InvalidCastException.
						SelectConstReelByItemSideExperienceSymbolData symbolSideExperience2 = (SelectConstReelByItemSideExperienceSymbolData)symbolSideExperience;

						symbolDataList.Add(symbolSideExperience2);
                    }
                }
            }
            if (symbolDataList.Count > 0)
            {
				return new SelectConstReelByItemSideExperienceWin(spinResult.sideExperincesWins, symbolDataList);
            }
            return null;
        }

        public IWin getExperienceWinAfterLines(ISpinResult spinResult)
        {
            return null;
        }

        public void addExperienceDataToWin(ISpinResult spinResult, IWin win)
        {

        }

        public IWin getExperienceWinForPosition(ISpinResult spinResult, SideExperienceWinPosition winPosition) {
			if (winPosition == SideExperienceWinPosition.AFTER_SCATTER_DISPLAY) {
				SelectConstReelByItemSideExperienceResultData sideExperienceData = null;

				// If several entries match, the last one is used.
				foreach (ISideExperienceResultData sResultData in spinResult.resultSet.GetSideExperiencesResultData ()) {
					if (sResultData.type == SideExperienceDataType.SELECT_CONST_REEL) {
						sideExperienceData = (SelectConstReelByItemSideExperienceResultData)sResultData;
					}
				}
			
				if (sideExperienceData != null && sideExperienceData.isInFreeSpins) {
					return new SelectConstReelByItemSideExperienceWin(spinResult.sideExperincesWins, new System.Collections.Generic.List<SelectConstReelByItemSideExperienceSymbolData>());
				}
			}
			return null;
		}
    }
}
