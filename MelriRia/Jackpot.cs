/*
 * A regular jackpot with a fixed amount. The constructor keeps jackpotAmount only when bet is at
 * least minimumBet, so bet 5 with a minimum of 10 stores 0. The stored amount is returned for any
 * number of matches.
 */
using UnityEngine;
using MelriRia;

namespace MelriRia
{
    public class Jackpot : IJackpot
    {
        private long m_jackpotAmount;

        public Jackpot (long jackpotAmount, long bet = 1, int minimumBet = 1)
        {
            if (bet >= minimumBet) {
                m_jackpotAmount = jackpotAmount;
            } else {
                m_jackpotAmount = 0;
            }
        }

        public long getWinAmountByNumOfMatches (int numberOfMatches)
        {
            return m_jackpotAmount;
        }

        public eJackpotType JackpotType {
            get {
               
                return eJackpotType.REGULAR;
            }
        }

        public void onSpin ()
        {

        }

        public bool shouldDisplayJackpotWinScreen {
            get { return true; }
        }

    }
}
