/*
 * Builds hot-road wins from the HOT_ROAD_DATA result records on a result set.
 * getExperienceWinForPosition wraps the first record whose WinPosition matches the requested
 * position. addExperienceDataToWin copies every hot-road record onto a win, and the before-lines
 * and after-lines hooks return null.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public class HotRoadExperienceDirector : ISideExperienceDirector
	{
		public HotRoadExperienceDirector()
		{
		}
		
		public IWin getExperienceWinBeforeLineDisplay(ISpinResult spinResult)
		{
			return null;
		}
		
		public IWin getExperienceWinAfterLines(ISpinResult spinResult)
		{
			return null;
		}
		
		/// <summary>
		/// With records at two positions, asking for one of them returns a win for the first record
		/// at that position; if no record matches, the result is null.
		/// </summary>
		public IWin getExperienceWinForPosition(ISpinResult spinResult, SideExperienceWinPosition winPosition)
		{
			List<ISideExperienceResultData> sideExperienceResults = spinResult.resultSet.GetSideExperiencesResultData();
			List<ISideExperienceResultData> hotRoadresults = sideExperienceResults.FindAll(x => x.type == SideExperienceDataType.HOT_ROAD_DATA);

			HotRoadExperienceResultData experienceDataForPosition = null;
			if(hotRoadresults != null && hotRoadresults.Count > 0)
			{
				foreach(ISideExperienceResultData resultData in hotRoadresults)
				{
					HotRoadExperienceResultData hotRoadResultData = resultData as HotRoadExperienceResultData;
					if(hotRoadResultData.WinPosition == winPosition)
					{
						experienceDataForPosition = hotRoadResultData;
						break;
					}
				}
			}

			if (experienceDataForPosition != null && experienceDataForPosition.WinPosition == winPosition)
			{
				return new HotRoadExperienceWin(experienceDataForPosition);
			}

			return null;
		}

		public void addExperienceDataToWin(ISpinResult spinResult ,IWin win)
		{
			List<ISideExperienceResultData> sideExperienceResults = spinResult.resultSet.GetSideExperiencesResultData();
			// Any list the win already had is replaced, not extended.
			win.SideExperienceResultData = new List<ISideExperienceResultData>();
			foreach(ISideExperienceResultData resultData in sideExperienceResults)
			{
				if(resultData.type == SideExperienceDataType.HOT_ROAD_DATA && resultData != null)
				{
					win.SideExperienceResultData.Add(resultData);
				}
			}
		}

		public bool disableSpinEndLines (ISpinResult spinResult)
		{
			return false;
		}
	}
}
