using System.Collections.Generic;
using UnityEngine;
using MelriRia;

namespace MelriRia
{
    /// <summary>
    /// Win result for a jackpot, holding its type and whether the win screen is shown.
    /// </summary>
    public class JackpotWin : IWin
    {
        private WIN_TYPE winType = WIN_TYPE.JACKPOT;
        private long winAmount;

        private eJackpotType jackpotType;

        /// <summary>
        /// Null until it is assigned from outside.
        /// </summary>
        private List<ISideExperienceResultData> _sideExperienceResultData;


        /// <summary>
        /// Constructor of the JackpotWin
        /// </summary>
        public JackpotWin (long winAmount, eJackpotType jackpotType, bool shouldDisplayWinScreen = true)
        {
            this.ShouldDisplayWinScreen = shouldDisplayWinScreen;
            this.winAmount = winAmount;
            this.jackpotType = jackpotType;
        }

        /// <summary>
        /// An Enum value that tells the type of the jackpot
        /// </summary>
        public eJackpotType JackpotType {
            get {
             
                return jackpotType;
            }
            
        }

        #region IWin

        /// <summary>
        /// An Enum value that tells the type of the win
        /// </summary>
        public WIN_TYPE getWinType ()
        {
            return winType;
        }

        public long getWinAmount ()
        {
            return winAmount;
        }

        /// <summary>
        /// Has a public setter, so it can be changed after construction.
        /// </summary>
        public bool ShouldDisplayWinScreen
        {
            get;
            set;
        }

        public List<ISideExperienceResultData> SideExperienceResultData {
            get {
                return _sideExperienceResultData;
            }
            set {
                _sideExperienceResultData = value;
            }
        }

        #endregion
    }
}
