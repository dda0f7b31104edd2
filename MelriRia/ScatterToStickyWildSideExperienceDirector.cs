/*
 * Builds a scatter-to-sticky-wild win for a spin only when asked for the BEFORE_SPIN_END position.
 * The before-line and after-lines entry points pass other positions, so they get null. For that
 * position it walks the result symbols and keeps every side-experience entry tagged
 * SCATTER_TO_STICKY_WILD. It pairs them with the first matching result data in the result set and
 * wraps both in a ScatterToStickyWildSideExperienceWin. The remaining members do nothing or return
 * false.
 */
using System.Collections.Generic;

namespace MelriRia
{
    public class ScatterToStickyWildSideExperienceDirector : ISideExperienceDirector
    {
        public ScatterToStickyWildSideExperienceDirector()
        {
        }

        public IWin getExperienceWinBeforeLineDisplay(ISpinResult spinResult)
        {
            return getExperienceWinForPosition(spinResult, SideExperienceWinPosition.BEFORE_LINE_DISPLAY);
        }

        public IWin getExperienceWinAfterLines(ISpinResult spinResult)
        {
            return getExperienceWinForPosition(spinResult, SideExperienceWinPosition.AFTER_LINE_DISPLAY);
        }

        public IWin getExperienceWinForPosition(ISpinResult spinResult, SideExperienceWinPosition winPosition)
        {
            // Only this position produces a win; any other value falls through to null.
            if (winPosition == SideExperienceWinPosition.BEFORE_SPIN_END)
            {
                List<ResultSymbolData> resultDataArray = spinResult.resultSet.actualSymbolsArray.getResultSymbolsList();
                List<ScatterToStickyWildSideExperienceSymbolData> winningSymbols = new List<ScatterToStickyWildSideExperienceSymbolData>();

                foreach (ResultSymbolData resultSymbolData in resultDataArray)
                {
                    // A symbol can carry several side-experience entries; only the
                    // SCATTER_TO_STICKY_WILD ones are kept, in symbol-list order.
                    foreach (ISideExperienceSymbolData sideExperienceSymbolData in resultSymbolData.sideExperiences)
                    {
                        if (sideExperienceSymbolData.type == SideExperienceDataType.SCATTER_TO_STICKY_WILD)
                        {
                            ScatterToStickyWildSideExperienceSymbolData compositeSideExperienceSymbolData = (ScatterToStickyWildSideExperienceSymbolData)sideExperienceSymbolData;
                            winningSymbols.Add(compositeSideExperienceSymbolData);
                        }
                    }
                }

                // Starts with a default instance so the win always gets result data; if the result
                // set holds none, isLastFreeSpin stays false.
                ScatterToStickyWildSideExperienceResultData resultData = new ScatterToStickyWildSideExperienceResultData();
                foreach (ISideExperienceResultData result in spinResult.resultSet.GetSideExperiencesResultData())
                {
                    if (result.type == SideExperienceDataType.SCATTER_TO_STICKY_WILD)
                    {
                        resultData = (ScatterToStickyWildSideExperienceResultData)result;
                        // The first matching entry wins; later ones of the same type are ignored.
                        break;
                    }
                }

                return new ScatterToStickyWildSideExperienceWin(winningSymbols, resultData);
            }

            return null;
        }

        public void addExperienceDataToWin(ISpinResult spinResult, IWin win)
        {
        }

        public bool disableSpinEndLines(ISpinResult spinResult)
        {
            return false;
        }
    }
}
