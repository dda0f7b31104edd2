/*
 * Holds the stage tag and record type for each challenge's saved progress; a null or empty stage
 * becomes an empty string. The three-argument save packs complete and accumulated into a
 * ChallengeState and passes it to the two-argument overload.
 */
using System;
using UnityEngine;

namespace MelriRia
{
    public class ChallengeSavedStateController
    {
        [Serializable]
        public class ChallengeState
        {
            public bool complete;
            public int accumulated;
        }

        private string m_RequestTag;

        private static readonly string STORAGE_SUFFIX = "_Challenge_";

        public ChallengeSavedStateController (string stage)
        {
            m_RequestTag = string.IsNullOrEmpty(stage) ? string.Empty : stage;
        }

        public ChallengeState GetChallengeState(string id)
        {
            return null;
        }

        public void SaveChallengeState(string id, bool complete, int accumulated)
        {
            ChallengeState state = new ChallengeState();
            state.accumulated = accumulated;
            state.complete = complete;

            SaveChallengeState(id, state);
        }

        public void SaveChallengeState(string id, ChallengeState challenge_state)
        {
        }
    }
}
