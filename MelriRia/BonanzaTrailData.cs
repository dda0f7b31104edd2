/*
 * Serializable data for the bonanza trail: lists of chapters and challenges. Each challenge has
 * defaults for text, machine, target and reward, plus hidden accumulated and complete fields for
 * progress at runtime.
 */
using System;
using UnityEngine;

namespace MelriRia
{
    [Serializable]
    public class BonanzaTrailData
    {
        public BonanzaChapterData[] chapters = null;
        public BonanzaChallengeData[] challengs = null;
    }

    [Serializable]
    public class BonanzaChallengeData
    {
        public string id;

        public string title = "*Missing title*";
        public string info = "*Missing desc*";
        public string machine = "retrobonanzaslots";

        public eChallengeType type;
        public int target = 1;
        public long reward = 0;
        public eChallengeRewardType rewardType;
        public OddsData.SYMBOLS symbolToCollect;
        
        [HideInInspector] public int accumulated;
        [HideInInspector] public bool complete;

        public BonanzaChallengeData()
        {
            // No initializer sets id, so each new instance gets a fresh GUID string.
            if (string.IsNullOrEmpty(id))
            {
                id = Guid.NewGuid().ToString();
            }
        }
    }
}
