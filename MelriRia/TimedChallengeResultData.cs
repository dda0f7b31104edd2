/*
 * Carries one spin's timed-challenge state to the receiver: completion, prize, bonus and total
 * win. It also carries the challenge itself, seconds left, and callbacks for starting and
 * refreshing a challenge.
 */
using System;

namespace MelriRia
{
    public class TimedChallengeResultData : ISideExperienceResultData
    {
        public bool challengeCompleted;
        public long winAmount = 0;
        /// <summary>
        /// Set only on the initial data, giving the receiver a way to start the next challenge.
        /// </summary>
        public Func<TimedChallenge> startNewChallenge;
        public int challengeTimeLeftInSeconds;
        public TimedChallenge challenge;
        /// <summary>
        /// Filled in by the receiver; the side experience calls it on the initial data after
        /// resuming from pause.
        /// </summary>
        public Action<TimedChallenge> refreshChallengeAction;
        public bool completedInTime;
        public long challengePrize;
        public long challengeBonus;

        #region ISideExperienceResultData implementation

        public SideExperienceDataType type
        {
            get
            {
                return SideExperienceDataType.TIMED_CHALLENGE_DATA;
            }
        }

        #endregion
    }
}
