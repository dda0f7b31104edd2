using System.Collections.Generic;

namespace MelriRia
{
	/// <summary>
	/// Values a node graph attached to a result symbol, by name. symbol is set by the reel once
	/// the symbol is shown.
	/// </summary>
	public class NodeSideExperienceSymbolData : ISideExperienceSymbolData
	{
		public Dictionary<string, object> data = new Dictionary<string, object>();
		public Symbol symbol;

		public SideExperienceDataType type
		{
			get { return SideExperienceDataType.NODE_DATA; }
		}
	}
}
