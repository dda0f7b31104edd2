/*
 * Wraps one side bar snapshot so the result set can carry it under the side bar experience type.
 */
using UnityEngine;

namespace MelriRia
{
	public class SymbolSideBarSideExperienceResultData : ISideExperienceResultData
	{		  
		public SymbolSideBarSideExperienceResultData(SymbolSideExperienceData data)
		{
			this.data = data;
		}

		public SideExperienceDataType type
        {
            get
            {
				return SideExperienceDataType.SYMBOL_SIDE_BAR_EXPERIENCE;
            }
        }

        public SymbolSideExperienceData data { get; private set; }
	}
}
