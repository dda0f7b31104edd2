namespace MelriRia
{
	/// <summary>
	/// Reel hook of the node (graph) side experience: links each shown reel symbol to its node data,
	/// and tells the display graph when a reel stops.
	/// </summary>
	public class ReelNodeSideExperience : SideExperienceOnReelHooks
	{
		private SideExperienceDisplayGraph m_Graph;

		public ReelNodeSideExperience(SideExperienceDisplayGraph graph)
		{
			m_Graph = graph;
		}

		public override void HandleResultSymbol(Symbol symbol, ResultSymbolData symbolData)
		{
			foreach (ISideExperienceSymbolData data in symbolData.sideExperiences)
			{
				NodeSideExperienceSymbolData nodeData = data as NodeSideExperienceSymbolData;
				if (data.type == SideExperienceDataType.NODE_DATA && nodeData != null)
				{
					nodeData.symbol = symbol;
				}
			}
		}

		public override void OnReelMovementStop(int reelIndex)
		{
			if (m_Graph != null)
			{
				m_Graph.OnReelMovementStop(reelIndex);
			}
		}
	}
}
