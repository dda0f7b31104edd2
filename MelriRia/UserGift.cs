/*
 * Holds stage data for a user gift: stage names, a free-spin count and a bet, tagged USER_GIFT.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
    public class UserGift : IStageData
    {
        public List <string> stages { get; set; }
        public int freeSpins;
        public int bet;

        public eStageDataType getStageDataType()
        {
            return eStageDataType.USER_GIFT;
        }
    }
}
