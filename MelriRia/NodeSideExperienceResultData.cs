using System.Collections.Generic;

namespace MelriRia
{
	/// <summary>
	/// Values a node graph attached to a spin result, by name.
	/// </summary>
	public class NodeSideExperienceResultData : ISideExperienceResultData
	{
		public Dictionary<string, object> data = new Dictionary<string, object>();

		public SideExperienceDataType type
		{
			get { return SideExperienceDataType.NODE_DATA; }
		}
	}
}
