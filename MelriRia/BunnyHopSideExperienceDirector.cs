/*
 * Turns a spin's bunny hop result data into a win after line display. It pairs the result data
 * with the first bunny hop symbol data found among the visible symbols. Every other director hook
 * returns null or false.
 */
using UnityEngine;

namespace MelriRia
{
    public class BunnyHopSideExperienceDirector : ISideExperienceDirector {

        public BunnyHopSideExperienceDirector(){}

        public IWin getExperienceWinBeforeLineDisplay(ISpinResult spinResult)
        {
           return null;
        }

        public IWin getExperienceWinAfterLines(ISpinResult spinResult)
        {
            // Find returns null when no entry has the bunny hop type. The as cast also yields null
            // if the entry is another class.
            var sideExperiences = spinResult.resultSet.GetSideExperiencesResultData();

            //Getting bunnyHop side experience result data

            BunnyHopSideExperienceResultData bunnyHopResultData = sideExperiences.Find(x =>  x.type == SideExperienceDataType.BUNNY_HOP_DATA) as BunnyHopSideExperienceResultData;

            BunnyHopSideExperienceSymbolData bunnyHopSymbolData = null;
            // Only symbols within the visible dimensions are searched.
            var resultSymbolsList = spinResult.resultSet.actualSymbolsArray.getResultSymbolsListWithinDimensions();
            foreach (var symbol in resultSymbolsList)
            {
                bunnyHopSymbolData = symbol.sideExperiences.Find(x => x.type == SideExperienceDataType.BUNNY_HOP_DATA) as BunnyHopSideExperienceSymbolData;
                // The scan stops at the first symbol carrying bunny hop data, so later ones are
                // ignored.
                if (bunnyHopSymbolData != null)
                    break;
            }

            // The win depends only on result data being present. If no symbol carried bunny hop
            // data, the win is built with null symbol data.
            if (bunnyHopResultData != null)
                return new BunnyHopSideExperienceWin(bunnyHopResultData, bunnyHopSymbolData);

            return null;
        }

        public IWin getExperienceWinForPosition(ISpinResult spinResult, SideExperienceWinPosition winPosition)
        {
            return null;
        }

        public void addExperienceDataToWin(ISpinResult spinResult, IWin win){ }

        public bool disableSpinEndLines(ISpinResult spinResult)
        {
            return false;
        }

    }
}
