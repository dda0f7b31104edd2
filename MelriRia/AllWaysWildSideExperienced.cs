/*
 * Handles the all-ways-wild experience. It has a director that builds a win before line display
 * and a win type that carries the amount and symbol data. The director collects
 * ALL_WAYS_WILD_EXPERIENCE data from every result symbol. When any data is found, it wraps that
 * data together with the spin's side-experience win amount. The director's other hooks return null
 * or false.
 */
using System.Collections.Generic;

namespace MelriRia {

    public class AllwaysWildSideExperienceDirector : ISideExperienceDirector
    {

        public AllwaysWildSideExperienceDirector()
        {
           
        }

        public bool disableSpinEndLines(ISpinResult spinResult)
        {
            return false;
        }

        /// <summary>
        /// This is the only director hook here that can return a win. It runs at the
        /// before-line-display stage.
        /// </summary>
        public IWin getExperienceWinBeforeLineDisplay(ISpinResult spinResult)
        {

            List<ResultSymbolData> symbols = spinResult.resultSet.actualSymbolsArray.getResultSymbolsList();

            List<AllWaysWildSideExperienceSymbolData> symbolsSideExperienceData = new List<AllWaysWildSideExperienceSymbolData>();

            // For example, if three symbols each carry one all-ways-wild entry, the win holds
            // three entries. If none carry one, the method returns null.
            foreach (ResultSymbolData symbol in symbols)
            {
                foreach (ISideExperienceSymbolData sideExp in symbol.sideExperiences)
                {
                    if (sideExp.type == SideExperienceDataType.ALL_WAYS_WILD_EXPERIENCE)
                    {
                        AllWaysWildSideExperienceSymbolData sideExpData = sideExp as AllWaysWildSideExperienceSymbolData;
                        symbolsSideExperienceData.Add(sideExpData);
                    }
                }
            }

            if (symbolsSideExperienceData.Count > 0)
            {

                // The amount comes from spinResult.sideExperincesWins, not from the symbol data.
                // The win therefore reports whatever total the spin result holds.
                return new AllwaysWildSideExperienceWin(spinResult.sideExperincesWins, symbolsSideExperienceData);

            }

            return null;
        }

        public IWin getExperienceWinAfterLines(ISpinResult spinResult)
        {
            return null;
        }

        public void addExperienceDataToWin(ISpinResult spinResult, IWin win){     }

        public IWin getExperienceWinForPosition(ISpinResult spinResult, SideExperienceWinPosition winPosition)
        {
            return null;
        }
    }

    /// <summary>
    /// Immutable apart from SideExperienceResultData. Amount and symbol data are fixed at
    /// construction.
    /// </summary>
    public class AllwaysWildSideExperienceWin : IWin, ISideExperienceWin
    {
        long winAmount;

        List<AllWaysWildSideExperienceSymbolData> symbolsSideExperienceData;

        public AllwaysWildSideExperienceWin(long winAmount, List<AllWaysWildSideExperienceSymbolData> symbolsSideExperienceData)
        {
            this.winAmount = winAmount;
            this.symbolsSideExperienceData = symbolsSideExperienceData;
        }

        public WIN_TYPE getWinType()
        {
            return WIN_TYPE.SIDE_EXPERIENCE;
        }

        public long getWinAmount()
        {
            return winAmount;
        }

        /// <summary>
        /// Plain backing field for SideExperienceResultData; the get and set pass the value
        /// straight through.
        /// </summary>
        private List<ISideExperienceResultData> _sideExperienceResultData;

        public List<ISideExperienceResultData> SideExperienceResultData
        {
            get
            {
               return  _sideExperienceResultData;
            }
            set
            {
                _sideExperienceResultData = value;
            }
        }

        public SIDE_WIN_TYPE getSideWinType()
        {
            return SIDE_WIN_TYPE.ALLWAYS_WILD_WIN;
        }

        /// <summary>
        /// Returns a new list each call. Callers can add or remove entries without changing the
        /// win's own list, though the entries themselves are shared.
        /// </summary>
        public List<AllWaysWildSideExperienceSymbolData> getSymbolsSideExperienceData()
        {
            return new List<AllWaysWildSideExperienceSymbolData>(symbolsSideExperienceData);
        }
    }
}
