/*
 * Win wrapper for a hot-road result record; it reports no coin amount and exposes the record for
 * the displayer's needle update.
 */
using System.Collections.Generic;
namespace MelriRia
{
	public class HotRoadExperienceWin: IWin, ISideExperienceWin
	{	
		public HotRoadExperienceResultData m_ResultData;
	
		public HotRoadExperienceWin(HotRoadExperienceResultData resultData)
		{
			m_ResultData = resultData;
		}
	
		public SIDE_WIN_TYPE getSideWinType()
		{
			return SIDE_WIN_TYPE.HOT_ROAD_WIN;
		}
		
		public WIN_TYPE getWinType()
		{
			return WIN_TYPE.SIDE_EXPERIENCE;
		}
		
		public long getWinAmount()
		{
			return 0L;
		}
	
		/// <summary>
		/// Stays null unless a director fills it, as
		/// HotRoadExperienceDirector.addExperienceDataToWin does.
		/// </summary>
		public List<ISideExperienceResultData> SideExperienceResultData {get;set;}
	}
}
