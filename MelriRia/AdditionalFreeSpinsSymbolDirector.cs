/*
 * Builds an additional-free-spins win from a spin's symbols. It only does so at one
 * side-experience position, chosen in the constructor from the machine type. Every other director
 * hook returns null or false, so getExperienceWinForPosition is the only way this experience
 * produces a win.
 */
using System.Collections.Generic;

namespace MelriRia
{


    public class AdditionalFreeSpinsSymbolDirector : ISideExperienceDirector
    {
        /// <summary>
        /// Set to BEFORE_SCATTER_DISPLAY only for cascade machines. Otherwise it keeps the enum's
        /// default value, and only that position yields a win.
        /// </summary>
        SideExperienceWinPosition m_WinPosition;

        public AdditionalFreeSpinsSymbolDirector(MachineType machineType)
        {

            if (machineType == MachineType.CASCADE)
            {

                m_WinPosition = SideExperienceWinPosition.BEFORE_SCATTER_DISPLAY;
            }
        }

        public bool disableSpinEndLines(ISpinResult spinResult)
        {
            return false;
        }

        public IWin getExperienceWinBeforeLineDisplay(ISpinResult spinResult)
        {
            return null;
        }

        public IWin getExperienceWinAfterLines(ISpinResult spinResult)
        {
            return null;
        }

        public IWin getExperienceWinForPosition(ISpinResult spinResult, SideExperienceWinPosition winPosition)
        {

            // For example, on a cascade machine a request for any position other than
            // BEFORE_SCATTER_DISPLAY returns null without scanning symbols.
            if (winPosition != m_WinPosition)
            {

                return null;

            }

            // Uses the full result symbol list rather than the within-dimensions list that some
            // other directors use.
            var symbols = spinResult.resultSet.actualSymbolsArray.getResultSymbolsList();

            List<AdditionalFreeSpinsSymbolDataSideExperience> symbolsSideExperienceData = new List<AdditionalFreeSpinsSymbolDataSideExperience>();

            // Every matching entry on every symbol is collected. Two symbols with one
            // ADDITIONAL_FREESPINS_FROM_SYMBOL entry each produce a list of two.
            foreach (var symbol in symbols)
            {
                foreach (var sideExp in symbol.sideExperiences)
                {
                    if (sideExp.type == SideExperienceDataType.ADDITIONAL_FREESPINS_FROM_SYMBOL)
                    {
                        AdditionalFreeSpinsSymbolDataSideExperience sideExpData = sideExp as AdditionalFreeSpinsSymbolDataSideExperience;
                        symbolsSideExperienceData.Add(sideExpData);
                    }
                }
            }

            // A spin with no matching entries produces no win.
            if (symbolsSideExperienceData.Count > 0)
            {

                return new AdditionalFreeSpinsFromSymbolWin(symbolsSideExperienceData);
            }

            return null;
        }

        public void addExperienceDataToWin(ISpinResult spinResult, IWin win) { }
    }
}
