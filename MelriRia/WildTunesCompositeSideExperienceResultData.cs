/*
 * Data pack that the bar feature posts. The inner machine reads barCurrentFill, barGoal,
 * numberOfFills and additionalWinValue. The composite result reads the mode flags, picking
 * results, bonusMultiplier, averageBet and isRandomBonus. The type is always
 * WILD_TUNES_EXPERIENCE.
 */
using System.Collections.Generic;

namespace MelriRia
{
    public class WildTunesCompositeSideExperienceResultData : ISideExperienceResultData
    {
        public bool setMultiplierPickingBonus;
		public bool setRegularPickingBonus;
		public bool barFilled;
		public bool setOneSystem;
		public bool setTwoSystems;
		public bool setFourSystems;
		public List<int> pickingBonusResults;
		public int bonusMultiplier;
		public long additionalWinValue;
		public long averageBet; 
		public int barGoal;
		public int barCurrentFill;
		public int numberOfFills;
		public bool isRandomBonus;

        public WildTunesCompositeSideExperienceResultData() { }

        public SideExperienceDataType type
        {
            get
            {
                return SideExperienceDataType.WILD_TUNES_EXPERIENCE;
            }
        }
    }
}
