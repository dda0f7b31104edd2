/*
 * Result data under REWARD_ON_TRIGGER, built in two forms. The reward form carries the drawn item
 * and amount, with experienceTriggeredForFirstTime false and Symbols null. The start form carries
 * the flag and the tagged symbols, with Reward null and RewardAmount 0.
 */
using System.Collections.Generic;


namespace MelriRia
{
    public class RewardOnTriggerSideExperienceResultData : ISideExperienceResultData
    {
        public RewardOnTriggerSideExperience.RewardItem Reward { get; set; }
        public List<RewardOnTriggerSideExperienceSymbolData> Symbols { get; set; }
        public bool experienceTriggeredForFirstTime { get; set; }
        public long RewardAmount { get; set; }

		public RewardOnTriggerSideExperienceResultData(RewardOnTriggerSideExperience.RewardItem reward, long rewardAmount)
        {
            Reward = reward;
            RewardAmount = rewardAmount;
            experienceTriggeredForFirstTime = false;
        }
		/// <summary>
		/// Used when the respin sequence first starts. The symbols list may be empty.
		/// </summary>
		public RewardOnTriggerSideExperienceResultData(bool experienceStarted, List<RewardOnTriggerSideExperienceSymbolData> symbols)
        {
            experienceTriggeredForFirstTime = experienceStarted;
            Symbols = symbols;
        }

        #region ISideExperienceResultData implementation

        public SideExperienceDataType type
        {
            get
            {
                return SideExperienceDataType.REWARD_ON_TRIGGER;
            }
        }

        #endregion
    }
}
