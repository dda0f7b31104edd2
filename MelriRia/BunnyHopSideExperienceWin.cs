/*
 * Carries one spin's bunny hop result and symbol data to the displayer, which reads both public
 * fields directly. The win amount is recomputed on each call as the sum of the move rewards.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
    public class BunnyHopSideExperienceWin : ISideExperienceWin, IWin
    {

        public List<ISideExperienceResultData> SideExperienceResultData { get; set; }

        public SIDE_WIN_TYPE getSideWinType()
        {
            return SIDE_WIN_TYPE.BUNNY_HOP_WIN;
        }

        public WIN_TYPE getWinType()
        {
            return WIN_TYPE.SIDE_EXPERIENCE;
        }

        public long getWinAmount()
        {
            // For example, moves with rewards 10, 0 and 25 give 35. An empty move list gives 0.
            long totalReward = 0;
            foreach (BunnyHopSideExperienceMove move in m_ResultData.m_BunnyMoves)
            {
                totalReward += move.Reward;
            }
            return totalReward;
        }

        public BunnyHopSideExperienceResultData m_ResultData;

        /// <summary>
        /// May be null when the director found no visible symbol with bunny hop data.
        /// </summary>
        public BunnyHopSideExperienceSymbolData m_SymbolData;

        public BunnyHopSideExperienceWin(BunnyHopSideExperienceResultData resultData, BunnyHopSideExperienceSymbolData symbolData)
        {
            m_ResultData = resultData;

            m_SymbolData = symbolData;
        }
    }

    

}
