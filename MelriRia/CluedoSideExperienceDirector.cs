/*
 * Builds a Cluedo win before line display. It collects CLUEDO symbol data from the visible symbols
 * and takes the CLUEDO entry from the result set's side-experience data. The result data, not the
 * symbol list, decides whether a win exists. Every other director hook returns null.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
    public class CluedoSideExperienceDirector : ISideExperienceDirector {


        public CluedoSideExperienceDirector()
        {
           
        }

        public bool disableSpinEndLines(ISpinResult spinResult)
        {
            return false;
        }

        public IWin getExperienceWinBeforeLineDisplay(ISpinResult spinResult)
        {
            // Only symbols within the visible dimensions are scanned, so only visible triggering
            // symbols get squares drawn around them.
            List<ResultSymbolData> symbols = spinResult.resultSet.actualSymbolsArray.getResultSymbolsListWithinDimensions();

            List<CluedoSideExperienceSymbolData> symbolsSideExperienceData = new List<CluedoSideExperienceSymbolData>();
            CluedoSideExperienceResultData resultData = null;

            foreach (ResultSymbolData symbol in symbols)
            {
                foreach (ISideExperienceSymbolData sideExp in symbol.sideExperiences)
                {
                    if (sideExp.type == SideExperienceDataType.CLUEDO)
                    {
                        CluedoSideExperienceSymbolData sideExpData = sideExp as CluedoSideExperienceSymbolData;
                        symbolsSideExperienceData.Add(sideExpData);
                    }
                }
            }

            // The loop does not stop at a match. If several CLUEDO entries exist, the last one is
            // used.
            foreach(ISideExperienceResultData res in spinResult.resultSet.GetSideExperiencesResultData())
            {
                if (res.type == SideExperienceDataType.CLUEDO)
                {
                    resultData = res as CluedoSideExperienceResultData;
                }
            }

            // A win is built whenever there is result data; the symbol list may be empty. The
            // displayer reads the game state from resultData.
            if (resultData != null)
            {
                return new CluedoSideExperienceWin(symbolsSideExperienceData, resultData);
            }

            return null;
        }

        public IWin getExperienceWinAfterLines(ISpinResult spinResult)
        {
            return null;
        }

        public IWin getExperienceWinForPosition(ISpinResult spinResult, SideExperienceWinPosition winPosition)
        {
            return null;
        }

        public void addExperienceDataToWin(ISpinResult spinResult, IWin win){}
    }
}
