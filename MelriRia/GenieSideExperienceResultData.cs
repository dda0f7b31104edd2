/*
 * Marker added to a result set when the genie event fires; it carries only its
 * GENIE_SIDE_EXPERIENCE type.
 */
using UnityEngine;

namespace MelriRia
{
	public class GenieSideExperienceResultData : ISideExperienceResultData
	{

		public GenieSideExperienceResultData()
		{
		}

		public SideExperienceDataType type
		{
			get { return SideExperienceDataType.GENIE_SIDE_EXPERIENCE; }
		}
	}
}
