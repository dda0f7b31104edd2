/*
 * Holds the amount of a mystery box win, with the type always MYSTERY_BOX. The side experience
 * result data stays null until it is assigned through the property.
 */
using System.Collections.Generic;
using UnityEngine;
using MelriRia;

namespace MelriRia
{
    public class MysteryBoxWin : IWin
    {
        private long m_winAmount;

        private List<ISideExperienceResultData> _sideExperienceResultData;

        public MysteryBoxWin(long winAmount)
        {
            m_winAmount = winAmount;
        }

        public WIN_TYPE getWinType()
        {
            return WIN_TYPE.MYSTERY_BOX;
        }

        #region IWin implementation
        public long getWinAmount()
        {
            return m_winAmount;
        }

        public List<ISideExperienceResultData> SideExperienceResultData
		{
            get
			{
                return _sideExperienceResultData;
            }
            set
			{
                _sideExperienceResultData = value;
            }
        }
    #endregion
    }
}
