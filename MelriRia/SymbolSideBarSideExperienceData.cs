/*
 * Per-symbol tag that records how much reward one collected symbol added to the side bar.
 */
using UnityEngine;

namespace MelriRia
{
	public class SymbolSideBarSideExperienceData : ISideExperienceSymbolData
	{
		public Symbol symbol;
		public long addedReward;

		public SymbolSideBarSideExperienceData(long addedReward)
		{
            this.addedReward = addedReward;
		}

		public SideExperienceDataType type
        {
            get
            {
				return SideExperienceDataType.SYMBOL_SIDE_BAR_EXPERIENCE;
            }
        }
	}
}
