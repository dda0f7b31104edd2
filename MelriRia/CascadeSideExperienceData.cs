using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// Result data of one cascade step: the cells (x reel, y row) whose symbols were removed and
	/// replaced by falling symbols.
	/// </summary>
	public class CascadeSideExperienceData : ISideExperienceResultData
	{
		public List<Vector2> symbolsToCascade = new List<Vector2>();

		public SideExperienceDataType type
		{
			get { return SideExperienceDataType.CASCADE_MACHINE; }
		}
	}
}
