using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// Region Side Experience Win Data
	/// should hold all data about the side experience win. This will be used by the six bar side experince to rest save server data
	/// </summary>
	public class SymbolSideBarSideExperienceWin : IWin, ISideExperienceWin
	{
		List<ISideExperienceResultData> _sideExperienceResultData;

		public SymbolSideExperienceData data;
		List<SymbolSideBarSideExperienceData> symbolsSideExperienceData;

		public SymbolSideBarSideExperienceWin(SymbolSideExperienceData data, List<SymbolSideBarSideExperienceData> symbolsSideExperienceData)
		{
			this.data = data;
			// The list is copied here and copied again in getSymbolsSideExperienceData, so callers
			// never share the internal list.
			this.symbolsSideExperienceData = new List<SymbolSideBarSideExperienceData>(symbolsSideExperienceData);
		}

		#region IWIn

		public List<ISideExperienceResultData> SideExperienceResultData
		{
			get
			{
				return _sideExperienceResultData;
			}
			set
			{
				_sideExperienceResultData = value;
			}
		}

		public SIDE_WIN_TYPE getSideWinType()
		{
			return SIDE_WIN_TYPE.SYMBOL_SIDEBAR_WIN;
		}

		public WIN_TYPE getWinType()
		{
			return WIN_TYPE.SIDE_EXPERIENCE;
		}

		public long getWinAmount()
		{
			// Exact float equality: the reward is paid only when the server sends progress of
			// exactly 1, never at 0.999.
			if (data.progress == 1f)
			{
				return data.currentReward;
			}
			return 0;
		}

		#endregion
		public List<SymbolSideBarSideExperienceData> getSymbolsSideExperienceData()
		{
			return new List<SymbolSideBarSideExperienceData>(symbolsSideExperienceData);
		}
	}
}
