/*
 * TimedChallenge holds the live challenge: progress, goal, seconds left, type and symbol to
 * collect. SerializedTimedChallenge mirrors the seven values kept in player preferences.
 */
using System;
namespace MelriRia
{

    public class TimedChallenge
    {
        public int challengeProgress;
        public int challengeGoal;
        /// <summary>
        /// Seconds until the deadline; may be negative after resuming a challenge whose deadline
        /// has passed.
        /// </summary>
        public int remainingDuration;
        public eTimedChallengeType challengeType = eTimedChallengeType.COLLECT_SYMBOL;
        public OddsData.SYMBOLS symbolToCollect = OddsData.SYMBOLS.BONUS;
    }

    public class SerializedTimedChallenge
    {
        /// <summary>
        /// Index into the configured challenge definitions; checked against their count before a
        /// saved challenge is resumed.
        /// </summary>
        public int challengeDefintionIndex;
        public int symbolToCollectIndex;
        public DateTime lastPlayedDate;
        public DateTime endDate;
        public int spinsCount;
        public int progress;
        public long prize;
    }
}
