/*
 * Builds the Night of the Wolf side-experience win for a spin. Only the BEFORE_SPIN_END and
 * BEFORE_LINE_DISPLAY positions produce a win: it gathers the NIGHT_OF_THE_WOLF data entries from
 * all result symbols and pairs them with the spin's matching result data. Every other position
 * returns null, as does the after-lines query, while adding data to a win does nothing and
 * spin-end lines are never disabled.
 */
namespace MelriRia
{
    using System.Collections.Generic;

    public class NightOfTheWolfSideExperienceDirector : ISideExperienceDirector
    {
        public NightOfTheWolfSideExperienceDirector()
        {
        }

        public IWin getExperienceWinBeforeLineDisplay(ISpinResult spinResult)
        {
            return this.getExperienceWinForPosition(spinResult, SideExperienceWinPosition.BEFORE_LINE_DISPLAY);
        }

        public IWin getExperienceWinAfterLines(ISpinResult spinResult)
        {
            return null;
        }

        public IWin getExperienceWinForPosition(ISpinResult spinResult, SideExperienceWinPosition winPosition)
        {
            if(winPosition == SideExperienceWinPosition.BEFORE_SPIN_END || winPosition == SideExperienceWinPosition.BEFORE_LINE_DISPLAY)
            {
                var symbols = spinResult.resultSet.actualSymbolsArray.getResultSymbolsList();
                var moonSymbolData = new List<NightOfTheWolfSideExperienceSymbolData>();

                // One symbol can contribute several entries; for example, two matching entries on
                // a single symbol add two items, kept in symbol order.
                foreach (var symbol in symbols)
                {
                    foreach (var data in symbol.sideExperiences)
                    {
                        if(data.type == SideExperienceDataType.NIGHT_OF_THE_WOLF)
                        {
                            var moonData = (NightOfTheWolfSideExperienceSymbolData)data;
                            moonSymbolData.Add(moonData);
                        }
                    }
                }

                //Collect result data
                NightOfTheWolfSideExperienceResultData resultData = new NightOfTheWolfSideExperienceResultData();
                // Only the first matching result is used. When none is found, the freshly
                // constructed result object above is passed on, so the win gets an object rather
                // than null.
                foreach (var sideResultData in spinResult.resultSet.GetSideExperiencesResultData())
                {
                    if (sideResultData.type == SideExperienceDataType.NIGHT_OF_THE_WOLF)
                    {
                        resultData = (NightOfTheWolfSideExperienceResultData)sideResultData;
                        break;
                    }
                }

                var resultWin = new NightOfTheWolfSideExperienceWin(moonSymbolData, resultData, winPosition);
                return resultWin;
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
